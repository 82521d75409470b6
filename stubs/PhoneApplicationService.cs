// Stand-in for the phone's application service (Microsoft.Phone.Shell). There is no phone here to
// keep awake, so it only holds the idle detection modes it is given.
namespace Microsoft.Phone.Shell
{
    public enum IdleDetectionMode
    {
        Enabled,
        Disabled
    }

    public class PhoneApplicationService
    {
        public static readonly PhoneApplicationService Current = new PhoneApplicationService();

        public IdleDetectionMode ApplicationIdleDetectionMode { get; set; }
        public IdleDetectionMode UserIdleDetectionMode { get; set; }
    }
}
