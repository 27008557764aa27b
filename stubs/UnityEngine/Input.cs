// Stand-in for Unity's Input: no touch or keys here. The location service is a device stand-in
// whose answer a setting gives (Input.location.Configure: enabled by the user, and the position).
namespace UnityEngine
{
    public enum LocationServiceStatus { Stopped, Initializing, Running, Failed }
    public enum KeyCode { None = 0, Escape = 27, Return = 13, Space = 32 }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct LocationInfo
    {
        public float latitude { get; internal set; }
        public float longitude { get; internal set; }
        public float altitude { get; internal set; }
        public float horizontalAccuracy { get; internal set; }
        public double timestamp { get; internal set; }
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
            position = new LocationInfo { latitude = latitude, longitude = longitude, altitude = altitude, timestamp = Time.time };
        }
        public void Start() { status = enabledByUser ? LocationServiceStatus.Running : LocationServiceStatus.Failed; }
        public void Start(float desiredAccuracyInMeters, float updateDistanceInMeters) { Start(); }
        public void Stop() { status = LocationServiceStatus.Stopped; }
    }

    public class Compass { public bool enabled { get; set; } public float trueHeading { get { return 0; } } }

    public struct Touch { public TouchPhase phase { get; set; } public Vector2 position { get; set; } public int fingerId { get; set; } }

    public static class Input
    {
        public static LocationService location { get; } = new LocationService();
        public static Compass compass { get; } = new Compass();
        public static int touchCount { get { return 0; } }
        public static Touch GetTouch(int index) { return new Touch(); }
        public static Vector3 mousePosition { get { return Vector3.zero; } }
        public static bool GetKeyDown(KeyCode key) { return false; }
        public static bool GetKeyUp(KeyCode key) { return false; }
        public static bool GetKey(KeyCode key) { return false; }
        public static bool GetMouseButtonDown(int button) { return false; }
        public static bool GetMouseButtonUp(int button) { return false; }
        public static bool GetMouseButton(int button) { return false; }
        public static bool multiTouchEnabled { get; set; }
    }
}
