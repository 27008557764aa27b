// Stand-in for Photon PUN classic's client API (PhotonNetwork, PhotonPlayer, Room, PhotonView,
// PunBehaviour callbacks). There is no Photon cloud here: every request goes to the GameServer
// stand-in in this folder, which answers on later frames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ExitGames.Client.Photon;
using UnityEngine;

public enum PhotonTargets { All, Others }
public enum DisconnectCause { ExceptionOnConnect, DisconnectByServerTimeout }
public enum ReceiverGroup : byte { Others = 0, All = 1, MasterClient = 2 }
public enum LobbyType : byte { Default = 0, SqlLobby = 2 }
public enum MatchmakingMode : byte { FillRoom = 0, SerialMatching = 1, RandomMatching = 2 }

public class RaiseEventOptions
{
    public static readonly RaiseEventOptions Default = new RaiseEventOptions();
    public ReceiverGroup Receivers;
}

public class TypedLobby
{
    public string Name;
    public LobbyType Type;
    public TypedLobby(string name, LobbyType type) { Name = name; Type = type; }
}

public class RoomOptions
{
    public byte MaxPlayers;
    public int PlayerTtl;
    public int EmptyRoomTtl;
    public Hashtable CustomRoomProperties;
    public string[] CustomRoomPropertiesForLobby = new string[0];
}

[AttributeUsage(AttributeTargets.Method)]
public class PunRPC : Attribute { }

public class PhotonPlayer
{
    public int ID { get; }
    public string NickName { get; set; } = "";
    public string name { get { return NickName; } set { NickName = value; } }
    public Hashtable CustomProperties { get; } = new Hashtable();
    public PhotonPlayer(int id) { ID = id; }
    public void SetCustomProperties(Hashtable propertiesToSet)
    {
        foreach (var kv in propertiesToSet) CustomProperties[kv.Key] = kv.Value;
        GameServer.Record("SetPlayerProperties", string.Join(",", propertiesToSet.Keys), null);
    }
    /// <summary>With expected values, the properties are set only if the current ones match them.</summary>
    public void SetCustomProperties(Hashtable propertiesToSet, Hashtable expectedValues, bool webForward)
    {
        if (expectedValues != null && expectedValues.Any(kv => !Equals(CustomProperties[kv.Key], kv.Value))) return;
        SetCustomProperties(propertiesToSet);
    }
}

public class Room
{
    public string Name { get; }
    public string name { get { return Name; } }
    public Hashtable CustomProperties { get; } = new Hashtable();
    public Room(string name) { Name = name; }
    public void SetCustomProperties(Hashtable propertiesToSet)
    {
        foreach (var kv in propertiesToSet) CustomProperties[kv.Key] = kv.Value;
        GameServer.Record("SetRoomProperties", string.Join(",", propertiesToSet.Keys), null);
    }
}

public static class PhotonNetwork
{
    public delegate void EventCallback(byte eventCode, object content, int senderId);
    public static EventCallback OnEventCall;
    /// <summary>
    /// The local player has ID 1 from the start here; in PUN the actor number is given by the
    /// server when a room is joined.
    /// </summary>
    public static PhotonPlayer player { get; internal set; } = new PhotonPlayer(1);
    public static Room room { get; internal set; }
    public static bool connected { get; internal set; }
    public static bool connectedAndReady { get; internal set; }
    public static bool connecting { get; internal set; }
    public static string gameVersion { get; set; }
    public static string playerName { get { return player.NickName; } set { player.NickName = value; } }

    public static bool ConnectUsingSettings(string version) { gameVersion = version; return GameServer.Connect(); }
    public static bool ReconnectAndRejoin() { return GameServer.Rejoin(); }
    public static bool JoinOrCreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby) { return GameServer.JoinRoom(roomName, roomOptions, true); }
    public static bool JoinRandomRoom(Hashtable expectedCustomRoomProperties, byte expectedMaxPlayers, MatchmakingMode matchingType, TypedLobby typedLobby, string sqlLobbyFilter, string[] expectedUsers = null) { return GameServer.JoinRandomRoom(expectedCustomRoomProperties, typedLobby); }
    /// <summary>
    /// becomeInactive is ignored here; in PUN it lets the player stay in the room as inactive and
    /// rejoin later.
    /// </summary>
    public static bool LeaveRoom(bool becomeInactive) { return GameServer.LeaveRoom(); }
    public static bool WebRpc(string name, object parameters) { return GameServer.WebRpc(name, parameters); }
    public static bool RaiseEvent(byte eventCode, object eventContent, bool sendReliable, RaiseEventOptions options)
    {
        // sendReliable is ignored here, whereas PUN uses it to choose reliable or unreliable
        // sending.
        return GameServer.RaiseEvent(eventCode, eventContent, options ?? RaiseEventOptions.Default);
    }
}

public class PhotonView : MonoBehaviour
{
    public static PhotonView Get(Component component) { return component.GetComponent<PhotonView>(); }

    /// <summary>To All the [PunRPC] method runs here at once; to Others it is only sent.</summary>
    public void RPC(string methodName, PhotonTargets target, params object[] parameters)
    {
        GameServer.Record("RPC", methodName + " " + target, parameters == null ? null : Pathfinding.Serialization.JsonFx.JsonWriter.Serialize(parameters));
        if (target == PhotonTargets.Others) return;
        foreach (var c in gameObject.GetComponents<MonoBehaviour>())
            foreach (var m in c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                if (m.Name == methodName && m.IsDefined(typeof(PunRPC), true) && m.GetParameters().Length == (parameters?.Length ?? 0))
                {
                    try { m.Invoke(c, parameters); }
                    catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
                }
    }
}

namespace Photon
{
    /// <summary>PUN's callbacks, which the stand-in server calls on every active PunBehaviour.</summary>
    public class PunBehaviour : UnityEngine.MonoBehaviour
    {
        public virtual void OnConnectedToPhoton() { }
        public virtual void OnConnectedToMaster() { }
        public virtual void OnDisconnectedFromPhoton() { }
        public virtual void OnConnectionFail(DisconnectCause cause) { }
        public virtual void OnFailedToConnectToPhoton(DisconnectCause cause) { }
        public virtual void OnCreatedRoom() { }
        public virtual void OnJoinedRoom() { }
        public virtual void OnLeftRoom() { }
        public virtual void OnPhotonJoinRoomFailed(object[] codeAndMsg) { }
        public virtual void OnPhotonRandomJoinFailed(object[] codeAndMsg) { }
        public virtual void OnPhotonPlayerConnected(PhotonPlayer newPlayer) { }
        public virtual void OnPhotonPlayerActivityChanged(PhotonPlayer otherPlayer) { }
        public virtual void OnWebRpcResponse(OperationResponse response) { }
    }
}
