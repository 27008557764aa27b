// Stand-in for Unity's Input: the compass and the location service. The location service is a device stand-in
// whose answer a setting gives (Input.location.Configure: enabled by the user, and the position).
namespace UnityEngine
{
    public enum LocationServiceStatus { Stopped, Initializing, Running, Failed }

    public struct LocationInfo
    {
        public float latitude { get; internal set; }
        public float longitude { get; internal set; }
        public float altitude { get; internal set; }
    }

    public class LocationService
    {
        bool enabledByUser;
        LocationInfo position;
        /// <summary>The LOCATION environment variable ("latitude,longitude,altitude") turns location on there.</summary>
        internal LocationService()
        {
            var parts = (System.Environment.GetEnvironmentVariable("LOCATION") ?? "").Split(',');
            if (parts.Length == 3)
                Configure(true, float.Parse(parts[0], System.Globalization.CultureInfo.InvariantCulture),
                    float.Parse(parts[1], System.Globalization.CultureInfo.InvariantCulture), float.Parse(parts[2], System.Globalization.CultureInfo.InvariantCulture));
        }
        public bool isEnabledByUser { get { return enabledByUser; } }
        public LocationServiceStatus status { get; private set; } = LocationServiceStatus.Stopped;
        public LocationInfo lastData { get { return status == LocationServiceStatus.Running ? position : default(LocationInfo); } }
        /// <summary>The device setting: whether the user allows location, and where the phone is.</summary>
        public void Configure(bool enabled, float latitude, float longitude, float altitude)
        {
            enabledByUser = enabled;
            position = new LocationInfo { latitude = latitude, longitude = longitude, altitude = altitude };
        }
        /// <summary>The device setting: the phone gets no fix (LOCATION_NOFIX set), so a started service stays initializing.</summary>
        public bool NoFix = System.Environment.GetEnvironmentVariable("LOCATION_NOFIX") != null;
        /// <summary>
        /// Running at once on start, unlike Unity, where the service reports Initializing for a
        /// while before Running.
        /// </summary>
        public void Start() { status = !enabledByUser ? LocationServiceStatus.Failed : NoFix ? LocationServiceStatus.Initializing : LocationServiceStatus.Running; }
        public void Start(float desiredAccuracyInMeters, float updateDistanceInMeters) { Start(); }
        public void Stop() { status = LocationServiceStatus.Stopped; }
    }

    public class Compass { public bool enabled { get; set; } }

    public static class Input
    {
        public static LocationService location { get; } = new LocationService();
        public static Compass compass { get; } = new Compass();
    }
}
