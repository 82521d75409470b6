/*
 * Holds the settings that Game1 serializes to XML: whether the notice was accepted, and the last
 * sleep length in minutes, which defaults to 30.
 */
namespace SimpleSleepWP7
{
    public class GameSettings
    {
        public bool shownNotice;
        public int lastTimerSetting = 30;

        public GameSettings()
        {
            shownNotice = false;
            lastTimerSetting = 30;
        }

        public bool IsNoticeShownYet()
        {
            return shownNotice;
        }

        public int GetLastTimerSetting()
        {
            return lastTimerSetting;
        }
    }
}
