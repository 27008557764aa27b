/*
 * Keeps the device's latitude, longitude, altitude and public IP address on one MonoBehaviour,
 * reachable through the static Instance. Start records the instance and fetches the IP address
 * through a web request coroutine. If the static GPS flag is already set, Start also copies the
 * location service's last reading into the fields every 60 seconds. GetLocation hands back a GPS
 * object at once when a longitude is already stored. Otherwise it runs InitGPSServices, which
 * waits for the location service, fills the fields and then refreshes altitude every two seconds.
 * Callers get results only through the success and failure callbacks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Networking;
using UnityEngine;

public class DeviceManager : MonoBehaviour
{
   /// <summary>
   /// Assigned in Start, so it stays null until this component's Start has run.
   /// </summary>
   public static DeviceManager Instance = null;
   
   #region Event Handlers
      public delegate void OnApiFailure( string message );

      public delegate void OnApiSuccess( string response );
   #endregion

   /// <summary>
   /// Written by RefreshLocation, GetLocationData and InitGPSServices, and read back through the
   /// Get methods.
   /// </summary>
   [HideInInspector]
   public double Latitude;
   [HideInInspector]
   public double Longitude;
   [HideInInspector]
   public double Altitude;
   [HideInInspector]
   public string IpAddress;

   /// <summary>
   /// Set true only after InitGPSServices has read a running service, and AccuracyAltitude does
   /// nothing while it is false.
   /// </summary>
   bool gpsFix;
   /// <summary>
   /// Snapshot of the service reading taken once in InitGPSServices, and AccuracyAltitude copies
   /// its altitude again on each call.
   /// </summary>
   LocationInfo loc;
   /// <summary>
   /// Seconds InitGPSServices waits before reading the fix and again before starting the altitude
   /// refresh.
   /// </summary>
   int initTime = 1;
   
   int maxWait = 30;
   /// <summary>
   /// Static, so every instance shares it; EnableGPSservices and DisableGPSservices toggle it.
   /// </summary>
   public static bool IsEnableGPSServices;

   float refreshRate = 0.2f;
   string baseUri = "http://maps.googleapis.com/maps/api/geocode/xml?latlng={0},{1}&sensor=false";
   string GET_IP_ADDRES_URL = "https://api.ipify.org";

       /// <summary>
       /// Used by getIp and as the fallback address in WaitForRequest.
       /// </summary>
       NetworkIdentity m_Identity;
       void Start()
       {
           Instance = this;
           m_Identity = GetComponent<NetworkIdentity>();
           RefreshIpAddress();

          
           // The flag is checked only here, so enabling GPS after Start does not begin this
           // periodic refresh.
           if (IsEnableGPSServices)
           {
               // The first call comes after 60 seconds, then one call every 60 seconds.
               InvokeRepeating("RefreshLocation", 60, 60);
           }
       }

       /// <summary>
       /// Reads the service's cached last reading without checking whether the service is running.
       /// </summary>
       void RefreshLocation()
       {
           // Set Longitude
           Longitude = Input.location.lastData.longitude;
           
           // Set Latitude
           Latitude = Input.location.lastData.latitude;
           
           // Set Altitude
           Altitude = Input.location.lastData.altitude;
         
       }

       /// <summary>
       /// Reads lastData right after starting the service, so it gets whatever reading the service
       /// already holds rather than waiting for a new fix.
       /// </summary>
       void GetLocationData()
       {
           // Start service before querying location
           Input.location.Start();
           
           // Set Longitude
           Longitude = Input.location.lastData.longitude;
           
           // Set Latitude
           Latitude = Input.location.lastData.latitude;
           
           // Set Altitude
           Altitude = Input.location.lastData.altitude;
       }
   /// <summary>
   /// Backing field shared by both properties below and written by WaitForRequest.
   /// </summary>
   string ipAddress;
   /// <summary>
   /// Read-only access here and write-only access in SetIpAddress, both over the same ipAddress
   /// field.
   /// </summary>
   public string GetIpAddress
    {
        get { return ipAddress; }
    }
    public string SetIpAddress
    {
        set { ipAddress = value; }
    }
        /// <summary>
        /// Reads the address of the client connection of this object's NetworkIdentity.
        /// </summary>
        public string getIp()
        {
        return m_Identity.connectionToClient.address;
    }

       #region Altitude
       public double GetAltitude()
       {
           return Altitude;
       }

       #endregion
       #region Longitude
       public double GetLongitude()
       {
           return Longitude;
       }
       #endregion
       #region Latitude
       public double GetLatitude()
       {
           return Latitude;
       }
      #endregion
      
      public void EnableGPSservices () {
      
                // Start Querying Position
               IsEnableGPSServices = true;
                // Asks for 3 metre accuracy and for updates only after the device moves 3 metres.
                Input.location.Start( 3f, 3f );
               Input.compass.enabled = true;
                
                Debug.Log( "Initializing Location Services..".Colored( Colors.green ) );
      }
      public void DisableGPSservices () {
        
                    // Stop Querying Position
                    IsEnableGPSServices = false;
                    Input.location.Stop();
                  Input.compass.enabled = false;
                    
                    Debug.Log( "Disable Location Services..".Colored( Colors.green ) );
      }
      
    #region Action Event Handler
      public Action< GPS > OnGetLocation;
      public Action< string > OnFailedToGetLocation;
    #endregion

      #region Get Location
      /// <summary>
      /// Stores the callbacks and ends in its first step; any waiting happens in the
      /// InitGPSServices coroutine it starts.
      /// </summary>
      public IEnumerator GetLocation(int TimeForWait, Action< GPS > _OnSuccess , Action<string> _OnFailed)
      {
          Debug.Log("GetLocation".Colored(Colors.red));

        // The callbacks live in fields, so a later call replaces those of an earlier call still
        // waiting.
        OnGetLocation = _OnSuccess;
        OnFailedToGetLocation = _OnFailed;

        if (Input.location.isEnabledByUser)
          {
            // A stored longitude of exactly 0.0 counts as no reading yet and sends the call down
            // the InitGPSServices path.
            if (GetLongitude() != 0.0f)
            {
              OnGetLocation.Invoke(new GPS()
              {
                altitude = GetAltitude(),
                latitude = GetLatitude(),
                longitude = GetLongitude()
              });
            }
            else
            {
              // The success message is ignored; the GPS object is built from the fields
              // InitGPSServices has just written.
              StartCoroutine( InitGPSServices(TimeForWait, (string Message) => {

                ViewTable.Instance.HideWaitMessage();

                OnGetLocation.Invoke(new GPS()
                {
                  altitude = GetAltitude(),
                  latitude = GetLatitude(),
                  longitude = GetLongitude()
                });

              }, (string Message) => {
        
                OnFailedToGetLocation.Invoke(Message);

              }) );
            }
          }
          else
          {
               // When the user has switched location off, the failure callback fires at once
               // without starting the service.
               OnFailedToGetLocation.Invoke("Please turn on location services");
          }
          
          yield break;
      }
      #endregion

      #region Event Action
      Action<string> OnSuccessGetLocation;
      Action<string> OnFailedTpGetLocation;
      #endregion
#region InitGPSServices
    /// <summary>
    /// Starts the service and polls its status once per second for up to TimeForWait seconds. It
    /// then reports through the callbacks and begins the repeating altitude refresh.
    /// </summary>
    private IEnumerator InitGPSServices(int TimeForWait, Action<string> _OnSuccessGetLocation, Action<string> _OnFailedTpGetLocation) 
    {

        OnSuccessGetLocation = _OnSuccessGetLocation;
        OnFailedTpGetLocation = _OnFailedTpGetLocation;

        gpsFix = false;
        // Start service before querying location
        Input.location.Start( 3f, 3f );
        Input.compass.enabled = true;
        
        Debug.Log( "Initializing Location Services..".ToString() );

        // Wait until service initializes -  each 1 Second till wait time
        while (Input.location.status == LocationServiceStatus.Initializing && TimeForWait > 0 )
        {
          ViewTable.Instance.ShowWaitMessage("Please wait fetching location..." + TimeForWait);
          yield return new WaitForSeconds( 1 );
          TimeForWait -- ;
        }
        
        // Service didn't initialize in time
        if( TimeForWait < 1 )
        {
            Debug.Log( "Unable to initialize location services.nPlease check your location settings and restart the App".Colored( Colors.red ) );
            ViewTable.Instance.ShowWaitMessage("Unable to initialize location services.\nPlease check your location settings and restart the App");
            
            yield return new WaitForSeconds(1.5f);
        }
        
        // Connection has failed, or did not initialize in time
        if( Input.location.status != LocationServiceStatus.Running)
        {
            Debug.Log( "Unable to determine your location.nPlease check your location setting and restart this App".Colored( Colors.red ) );
            
            OnFailedTpGetLocation.Invoke("Unable to determine your location.\nPlease check your location setting and restart this App");
        }
        else 
        {
            Debug.Log( "GPS Fix established. Setting position..".Colored( Colors.green ) );

            // Waits initTime seconds after the service reports running before reading its last
            // data.
            yield return new WaitForSeconds( initTime );
            
            loc = Input.location.lastData;
                
                // Get Longitude
                Longitude = loc.longitude;
                
                // Get Latitude
                Latitude = loc.latitude;
                
                // Get Altitude
                Altitude = loc.altitude;

            OnSuccessGetLocation.Invoke("Access granted and location value could be retrieved");
            gpsFix = true;
        }
        // Reached on both the success and the failure path.
        yield return new WaitForSeconds( initTime );
        // The first call comes after 0.1 seconds, then one call every 2 seconds.
        InvokeRepeating("AccuracyAltitude", 0.1f, 2f);
    }



    #endregion

    #region AccuracyAltitude
    /// <summary>
    /// Does nothing until InitGPSServices has set gpsFix.
    /// </summary>
    private void AccuracyAltitude()
    {
        if (gpsFix)
        {
            Altitude = loc.altitude;
        }
    }
    #endregion
#region generateimei
            /// <summary>
            /// Starts from Unity's device identifier and, on Android, asks the telephony service
            /// for its device id through the Java bridge. The result is only logged.
            /// </summary>
            public void generateImei()
            {
                try
                {
                        string deviceUniqueIdentifier = SystemInfo.deviceUniqueIdentifier;

                        
        if (Application.platform == RuntimePlatform.Android)
        {
                    AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                    AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

                    //calling static Context.TELEPHONY_SERVICE
                    AndroidJavaClass context = new AndroidJavaClass("android.content.Context");
                    string fieldContext_TELEPHONY_SERVICE = context.GetStatic<string>("TELEPHONY_SERVICE");

                    //calling method Activity.getSystemServices(Context.TELEPHONY_SERVICE)
                    AndroidJavaObject telephonyService = activity.Call<AndroidJavaObject>("getSystemService", fieldContext_TELEPHONY_SERVICE);

                    //calling method TelephonyManager.getDeviceId()   
                    try
                    {
                     // If this call throws, the inner catch keeps the Unity identifier.
                     deviceUniqueIdentifier = telephonyService.Call<string>("getDeviceId");
                    }catch(Exception)
                    {
                        //If app is not able to read the device id, the unique identifier is kept
                    }
            }
            Debug.Log("IMEI: " + deviceUniqueIdentifier);
        }
        catch (Exception e)
        {
            // Logs any exception raised by the Java bridge calls.
            Debug.Log(e.ToString());
        }
    }
    #endregion

    #region New Methods Of Ip Address
    /// <summary>
    /// Returns before the request completes; ipAddress is filled later by WaitForRequest.
    /// </summary>
    public void RefreshIpAddress()
    {
        WWW www = new WWW(GET_IP_ADDRES_URL);
        StartCoroutine(WaitForRequest(www));

        
    }
  
    IEnumerator WaitForRequest(WWW www)
    {
   
        // Suspends the coroutine until the request has finished.
        yield return www;
        
        if (www.error == null)
        {
            ipAddress = www.text;
            Debug.Log("Response".Colored(Colors.red)+ipAddress);
        }

        else
        {
            // With no client connection, the null-conditional leaves ipAddress null.
            ipAddress = m_Identity.connectionToClient?.address;
             Debug.Log("On Failure"+www.error);
        }
        // Disposed only after its text or error has been read.
        www.Dispose();
    }
    #endregion
}

    /// <summary>
    /// Plain holder of one reading, passed to the GetLocation success callback.
    /// </summary>
    public class GPS
{
   public double latitude;
   public double longitude;
   public double altitude; 
   
}
