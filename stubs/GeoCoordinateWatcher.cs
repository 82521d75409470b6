// Stand-in for the phone's location service (System.Device.Location). This machine has no location
// device: on Start the watcher reports Ready and then the position held by the environment variable
// SIMPLESLEEP_LOCATION ("latitude,longitude"), or Disabled when that variable holds none.
using System.Globalization;

namespace System.Device.Location
{
    public enum GeoPositionStatus
    {
        Ready,
        Disabled
    }

    public class GeoCoordinate
    {
        /// <summary>
        /// Latitude outside -90 to 90 or longitude outside -180 to 180 is stored as given here,
        /// whereas the library's GeoCoordinate throws ArgumentOutOfRangeException.
        /// </summary>
        public GeoCoordinate(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; private set; }
        public double Longitude { get; private set; }
    }

    public class GeoPosition<T>
    {
        public GeoPosition(T location)
        {
            Location = location;
        }

        public T Location { get; private set; }
    }

    public class GeoPositionChangedEventArgs<T> : EventArgs
    {
        public GeoPositionChangedEventArgs(GeoPosition<T> position)
        {
            Position = position;
        }

        public GeoPosition<T> Position { get; private set; }
    }

    public class GeoPositionStatusChangedEventArgs : EventArgs
    {
        public GeoPositionStatusChangedEventArgs(GeoPositionStatus status)
        {
            Status = status;
        }

        public GeoPositionStatus Status { get; private set; }
    }

    public class GeoCoordinateWatcher : IDisposable
    {
        private bool started;

        public event EventHandler<GeoPositionChangedEventArgs<GeoCoordinate>> PositionChanged;
        public event EventHandler<GeoPositionStatusChangedEventArgs> StatusChanged;

        public void Start()
        {
            started = true;
            string[] fix = (Environment.GetEnvironmentVariable("SIMPLESLEEP_LOCATION") ?? "").Split(',');
            double latitude = 0, longitude = 0;
            bool found = fix.Length == 2
                && double.TryParse(fix[0], NumberStyles.Float, CultureInfo.InvariantCulture, out latitude)
                && double.TryParse(fix[1], NumberStyles.Float, CultureInfo.InvariantCulture, out longitude);
            // Both events are raised synchronously inside Start here, whereas the library's
            // watcher returns from Start at once and reports status and position later.
            if (StatusChanged != null)
            {
                StatusChanged(this, new GeoPositionStatusChangedEventArgs(found ? GeoPositionStatus.Ready : GeoPositionStatus.Disabled));
            }
            if (found && started && PositionChanged != null)
            {
                PositionChanged(this, new GeoPositionChangedEventArgs<GeoCoordinate>(
                    new GeoPosition<GeoCoordinate>(new GeoCoordinate(latitude, longitude))));
            }
        }

        public void Stop()
        {
            started = false;
        }

        public void Dispose()
        {
            Stop();
        }
    }
}
