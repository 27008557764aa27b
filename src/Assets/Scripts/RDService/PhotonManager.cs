/*
 * Keeps one surviving Photon connection object across scene loads and routes everything to the
 * single listener pair that the current scene's controller Attaches. Room and connection callbacks
 * go to IPhotonCallbacks. Incoming events and WebRPC answers go to IServerResponceCallBacks,
 * except answers claimed by a one-shot handler that was registered with the WebRPC overload taking
 * onAnswer. A connection lost mid-session is restored by a flag pair that OnConnectionFail sets
 * and OnDisconnectedFromPhoton acts on and clears.
 */
using System;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using Pathfinding.Serialization.JsonFx;
using UnityEngine;

/// <summary>
/// The one connection to the Photon game server, kept across scenes. The scene's controller attaches
/// as the listener of the connection's callbacks and of the server's answers and events.
/// </summary>
public class PhotonManager : Photon.PunBehaviour
{
    public static PhotonManager Instance;

    IPhotonCallbacks photonCallbacks;
    IServerResponceCallBacks serverCallbacks;
    readonly Dictionary<string, Action<OperationResponse>> answerHandlers = new Dictionary<string, Action<OperationResponse>>();

    void Awake()
    {
        // A second copy created by reloading a scene destroys itself, so the first instance and
        // its event subscription stay the only ones.
        if (Instance != null && Instance != this)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;
        DontDestroyOnLoad(gameObject);
        PhotonNetwork.OnEventCall += OnPhotonEvent;
    }

    void OnDestroy()
    {
        // Removing a delegate that was never added leaves the event unchanged, so a destroyed
        // duplicate is covered too.
        PhotonNetwork.OnEventCall -= OnPhotonEvent;
    }

    /// <summary>
    /// Replaces any earlier listeners; only one scene controller hears callbacks at a time.
    /// </summary>
    public void Attach(IPhotonCallbacks photonCallbacks, IServerResponceCallBacks serverCallbacks)
    {
        this.photonCallbacks = photonCallbacks;
        this.serverCallbacks = serverCallbacks;
        SetProfileProperty();
    }

    /// <summary>
    /// Afterwards events and answers still arrive but are dropped by the null checks.
    /// </summary>
    public void Detach()
    {
        photonCallbacks = null;
        serverCallbacks = null;
    }

    /// <summary>Announces the logged-in player's profile to the room and the server.</summary>
    void SetProfileProperty()
    {
        ModelGeneric.UserProfileModel profile = Preference.GetUserProfile();
        // With no saved profile, neither the player name nor the room property is set.
        if (profile == null)
            return;
        PhotonNetwork.playerName = profile.NickName;
        PhotonNetwork.player.SetCustomProperties(new Hashtable { { "profile", JsonUtility.ToJson(profile) } });
    }

    public void ValidateServerIsRunning()
    {
        // When already connected, the listener gets ConnectedToMaster at once, so callers follow
        // the same path as after a fresh connect.
        if (PhotonNetwork.connectedAndReady)
            ConnectedToMaster();
        else
            ConnectToServer();
    }

    public void ConnectToServer()
    {
        Debug.Log(GetType().Name + ":::ConnectToServer()".Colored(Colors.darkblue));
        // The app version is the Photon game version, so builds of different versions never meet
        // in one room.
        PhotonNetwork.ConnectUsingSettings(Application.version);
    }

    public void WebRPC(string methodName, object data)
    {
        PhotonNetwork.WebRpc(methodName, JsonWriter.Serialize(data));
    }

    /// <summary>Sends a WebRPC whose answer goes to <paramref name="onAnswer"/> instead of the listener.</summary>
    public void WebRPC(string methodName, object data, Action<OperationResponse> onAnswer)
    {
        // Keyed by method name: a second call for the same method before the answer replaces the
        // first handler.
        answerHandlers[methodName] = onAnswer;
        WebRPC(methodName, data);
    }

    public void RaiseEvent(string eventName, byte eventCode, object data)
    {
        Debug.Log((GetType().Name + ":::RaiseEvent " + eventName + " [" + eventCode + "]").Colored(Colors.darkblue));
        // Sent reliably and only to the master client.
        PhotonNetwork.RaiseEvent(eventCode, JsonWriter.Serialize(data), true, new RaiseEventOptions { Receivers = ReceiverGroup.MasterClient });
    }

    public void RaiseEmojiEvent(string eventName, byte eventCode, object data)
    {
        Debug.Log((GetType().Name + ":::RaiseEmojiEvent " + eventName + " [" + eventCode + "]").Colored(Colors.darkblue));
        // ReceiverGroup.All includes the sender, so the thrower sees its own emoji too.
        PhotonNetwork.RaiseEvent(eventCode, JsonWriter.Serialize(data), true, new RaiseEventOptions { Receivers = ReceiverGroup.All });
    }

    /// <summary>Joins the table's room: a random open room of the table's lobby, or the table's own room.</summary>
    public void JoinGame(ModelGeneric.TableInfoModel tableInfo, bool isRandom)
    {
        SetProfileProperty();
        Hashtable lobbyProperties = new Hashtable { { "LobbyName", tableInfo.LobbyName } };
        if (isRandom)
        {
            // Joins any room whose LobbyName matches, in the table's SQL lobby, filling rooms
            // before using empty ones.
            PhotonNetwork.JoinRandomRoom(lobbyProperties, (byte)tableInfo.MaxPlayer, MatchmakingMode.FillRoom, new TypedLobby(tableInfo.LobbyName, LobbyType.SqlLobby), null);
            return;
        }
        // Rooms created here list LobbyName for the lobby, which is the property the random join
        // filters on; both TTLs are in milliseconds.
        RoomOptions options = new RoomOptions
        {
            MaxPlayers = (byte)tableInfo.MaxPlayer,
            PlayerTtl = tableInfo.PlayerTTL,
            EmptyRoomTtl = tableInfo.RoomTTL,
            CustomRoomProperties = lobbyProperties,
            CustomRoomPropertiesForLobby = new[] { "LobbyName" }
        };
        PhotonNetwork.JoinOrCreateRoom(tableInfo.TableId, options, new TypedLobby(tableInfo.LobbyName, LobbyType.SqlLobby));
    }

    void OnPhotonEvent(byte eventCode, object content, int senderId)
    {
        if (serverCallbacks != null)
            serverCallbacks.OnPhotonEventResponce(eventCode, content, senderId);
    }

    public override void OnWebRpcResponse(OperationResponse response)
    {
        // A non-string parameter reads as null, so no handler can claim it and the answer goes to
        // the listener.
        string data = response.Parameters.ContainsKey(0) ? response.Parameters[0] as string : null;
        foreach (string method in new List<string>(answerHandlers.Keys))
            if (data != null && data.EndsWith("\"MethodName\":\"" + method + "\""))
            {
                Action<OperationResponse> handler = answerHandlers[method];
                // Removed before the call, so each handler runs once and may register again by
                // sending the same WebRPC.
                answerHandlers.Remove(method);
                handler(response);
                return;
            }
        if (serverCallbacks != null)
            serverCallbacks.OnWebRpcResponse(response);
    }

    public override void OnConnectedToPhoton() { if (photonCallbacks != null) photonCallbacks.ConnectedToPhoton(); }
    public override void OnConnectedToMaster() { ConnectedToMaster(); }
    void ConnectedToMaster() { if (photonCallbacks != null) photonCallbacks.ConnectedToMaster(); }
    /// <summary>A lost connection is made again once it is closed (PUN connects only while disconnected): back into the room it was lost in, else to the master.</summary>
    public override void OnDisconnectedFromPhoton()
    {
        if (photonCallbacks != null) photonCallbacks.DisconnectedFromPhoton();
        // A failure inside a room rejoins that room; a failure outside one only connects again.
        if (rejoin) PhotonNetwork.ReconnectAndRejoin();
        else if (reconnect) ConnectToServer();
        // Cleared so that a later deliberate disconnect does not reconnect.
        reconnect = rejoin = false;
    }
    bool reconnect, rejoin;
    /// <summary>
    /// Whether to rejoin is fixed by the room present at the moment of failure; a failed first
    /// connect sets no flags and is not retried.
    /// </summary>
    public override void OnConnectionFail(DisconnectCause cause) { if (photonCallbacks != null) photonCallbacks.ConnectionFailed(cause.ToString()); reconnect = true; rejoin = PhotonNetwork.room != null; }
    public override void OnFailedToConnectToPhoton(DisconnectCause cause) { if (photonCallbacks != null) photonCallbacks.ConnectionFailed(cause.ToString()); }
    public override void OnPhotonPlayerConnected(PhotonPlayer newPlayer) { if (photonCallbacks != null) photonCallbacks.PlayerConnected(newPlayer); }
    public override void OnPhotonPlayerActivityChanged(PhotonPlayer otherPlayer) { if (photonCallbacks != null) photonCallbacks.PlayerActivityChanged(otherPlayer); }
    public override void OnJoinedRoom() { if (photonCallbacks != null) photonCallbacks.RoomJoined(); }
    public override void OnCreatedRoom() { if (photonCallbacks != null) photonCallbacks.RoomCreated(); }
    public override void OnPhotonRandomJoinFailed(object[] codeAndMsg) { if (photonCallbacks != null) photonCallbacks.RandomRoomJoinFailed(); }
    public override void OnPhotonJoinRoomFailed(object[] codeAndMsg) { if (photonCallbacks != null) photonCallbacks.RoomJoinFailed(); }
    public override void OnLeftRoom() { if (photonCallbacks != null) photonCallbacks.RoomLeft(); }
}
