// Stand-in for the Photon game server and its web backend, which compute the game; they are not
// here. The user (through the player) or a test says what the server answers: SetReply gives the
// answer to a WebRPC method, Push sends an answer nobody asked for, SendEvent sends the client an
// event, Drop drops the connection. Everything the client sends is recorded. Connecting, joining and leaving rooms succeed and call back on the next frames.
using System;
using System.Collections.Generic;
using System.Linq;
using ExitGames.Client.Photon;
using Photon;
using UnityEngine;

public static class GameServer
{
    /// <summary>One thing the client sent: a WebRPC, an event, an RPC, a property change, a room request.</summary>
    public class Request
    {
        public string Kind, Name, Data;
        public override string ToString() { return Kind + " " + Name + (Data == null ? "" : " " + Data); }
    }

    static readonly Dictionary<string, string> replies = new Dictionary<string, string>();
    static readonly List<Request> sent = new List<Request>();
    static readonly List<KeyValuePair<int, Action>> due = new List<KeyValuePair<int, Action>>();
    static readonly Dictionary<string, Room> rooms = new Dictionary<string, Room>();
    static string lastRoom;

    static GameServer()
    {
        Engine.FrameHooks += Deliver;
        Engine.Resetting += Reset;
    }

    /// <summary>The server answers every later WebRPC <paramref name="method"/> with <paramref name="json"/>.</summary>
    public static void SetReply(string method, string json) { replies[method] = json; }

    /// <summary>The server sends the client event <paramref name="code"/>; it arrives on the next frame.</summary>
    public static void SendEvent(byte code, string json) { Later(1, () => PhotonNetwork.OnEventCall?.Invoke(code, json, 0)); }

    /// <summary>The server pushes <paramref name="json"/> as a WebRPC answer that no request asked for; it arrives on the next frame.</summary>
    public static void Push(string json) { Later(1, () => Callback(b => b.OnWebRpcResponse(new OperationResponse { OperationCode = 219, Parameters = { [0] = json } }))); }

    /// <summary>The server drops the connection: as in PUN, the client is told the connection failed while still
    /// connected (in its room), then it is disconnected and told so.</summary>
    public static void Drop()
    {
        Callback(b => b.OnConnectionFail(DisconnectCause.DisconnectByServerTimeout));
        PhotonNetwork.connected = PhotonNetwork.connectedAndReady = false;
        PhotonNetwork.room = null;
        Callback(b => b.OnDisconnectedFromPhoton());
    }

    /// <summary>What the client sent since the last call.</summary>
    public static List<Request> TakeSent()
    {
        var list = sent.ToList();
        sent.Clear();
        return list;
    }
    public static IReadOnlyList<Request> Sent { get { return sent; } }

    internal static void Record(string kind, string name, string data) { sent.Add(new Request { Kind = kind, Name = name, Data = data }); }

    static void Reset()
    {
        replies.Clear(); sent.Clear(); due.Clear(); rooms.Clear(); lastRoom = null;
        PhotonNetwork.connected = PhotonNetwork.connectedAndReady = PhotonNetwork.connecting = false;
        PhotonNetwork.room = null;
        PhotonNetwork.player = new PhotonPlayer(1);
        PhotonNetwork.OnEventCall = null;
    }

    static void Later(int frames, Action action) { due.Add(new KeyValuePair<int, Action>(Time.frameCount + frames, action)); }

    static void Deliver()
    {
        foreach (var d in due.Where(d => d.Key <= Time.frameCount).ToList())
        {
            due.Remove(d);
            try { d.Value(); }
            catch (Exception e) { Debug.LogException(e is System.Reflection.TargetInvocationException ? e.InnerException : e); }
        }
    }

    static void Callback(Action<PunBehaviour> call)
    {
        foreach (var b in UnityEngine.Object.FindObjectsOfType<PunBehaviour>())
            if (b.isActiveAndEnabled)
            {
                try { call(b); }
                catch (Exception e) { Debug.LogException(e); }
            }
    }

    internal static bool Connect()
    {
        if (PhotonNetwork.connected || PhotonNetwork.connecting)
        {
            Debug.LogWarning("ConnectUsingSettings() failed. Can only connect while disconnected.");
            return false;
        }
        PhotonNetwork.connecting = true;
        Record("Connect", PhotonNetwork.gameVersion, null);
        Later(1, () => { PhotonNetwork.connected = true; Callback(b => b.OnConnectedToPhoton()); });
        Later(2, () => { PhotonNetwork.connecting = false; PhotonNetwork.connectedAndReady = true; Callback(b => b.OnConnectedToMaster()); });
        return true;
    }

    /// <summary>As PUN's ReconnectAndRejoin: only while disconnected, straight back into the last room, which must still be there.</summary>
    internal static bool Rejoin()
    {
        if (PhotonNetwork.connected || PhotonNetwork.connecting || lastRoom == null)
        {
            Debug.LogWarning("ReconnectAndRejoin() failed. Can only connect while disconnected, with a previous room to rejoin.");
            return false;
        }
        string name = lastRoom;
        PhotonNetwork.connecting = true;
        Record("ReconnectAndRejoin", name, null);
        Later(1, () => { PhotonNetwork.connecting = false; PhotonNetwork.connected = PhotonNetwork.connectedAndReady = true; Join(name, null, false); });
        return true;
    }


    static bool Ready(string operation)
    {
        if (PhotonNetwork.connectedAndReady) return true;
        Debug.LogError(operation + " failed. Client is not on Master Server or not yet ready to call operations.");
        return false;
    }

    internal static bool JoinRoom(string name, RoomOptions options, bool create)
    {
        if (!Ready("JoinRoom()")) return false;
        Record(create ? "JoinOrCreateRoom" : "JoinRoom", name, null);
        Later(1, () => Join(name, options, create));
        return true;
    }

    static void Join(string name, RoomOptions options, bool create)
    {
        bool exists = rooms.TryGetValue(name, out var room);
        if (!exists && !create) { Callback(b => b.OnPhotonJoinRoomFailed(new object[] { (short)32758, "Game does not exist" })); return; }
        if (!exists)
        {
            room = rooms[name] = new Room(name);
            if (options?.CustomRoomProperties != null) foreach (var kv in options.CustomRoomProperties) room.CustomProperties[kv.Key] = kv.Value;
        }
        PhotonNetwork.room = room;
        lastRoom = name;
        if (!exists) Callback(b => b.OnCreatedRoom());
        Callback(b => b.OnJoinedRoom());
    }

    /// <summary>Recorded with the properties asked for and the lobby searched (none: the default lobby).</summary>
    internal static bool JoinRandomRoom(Hashtable expected, TypedLobby lobby)
    {
        if (!Ready("JoinRandomRoom()")) return false;
        Record("JoinRandomRoom", expected == null ? "" : string.Join(",", expected.Select(kv => kv.Key + "=" + kv.Value)), lobby == null ? null : "lobby " + lobby.Name + " (" + lobby.Type + ")");
        Later(1, () =>
        {
            // Joins the first room whose properties match, even a full one; PUN also checks the
            // room's player limit and its lobby.
            var match = rooms.Values.FirstOrDefault(r => expected == null || expected.All(kv => Equals(r.CustomProperties[kv.Key], kv.Value)));
            if (match == null) Callback(b => b.OnPhotonRandomJoinFailed(new object[] { (short)32760, "No match found" }));
            else Join(match.Name, null, false);
        });
        return true;
    }

    internal static bool LeaveRoom()
    {
        if (PhotonNetwork.room == null) return false;
        Record("LeaveRoom", PhotonNetwork.room.Name, null);
        Later(1, () =>
        {
            // The room goes at once, whatever its PlayerTtl or EmptyRoomTtl, so it cannot be
            // rejoined; Photon keeps an empty room for EmptyRoomTtl.
            if (PhotonNetwork.room != null) rooms.Remove(PhotonNetwork.room.Name);
            PhotonNetwork.room = null;
            Callback(b => b.OnLeftRoom());
        });
        Later(2, () => Callback(b => b.OnConnectedToMaster()));
        return true;
    }

    internal static bool WebRpc(string method, object parameters)
    {
        if (!Ready("WebRpc()")) return false;
        Record("WebRPC", method, parameters as string ?? (parameters == null ? null : Pathfinding.Serialization.JsonFx.JsonWriter.Serialize(parameters)));
        if (!replies.TryGetValue(method, out var reply))
        {
            Debug.Log("GameServer: no reply is set for WebRPC '" + method + "', so none is sent");
            return true;
        }
        var response = new OperationResponse { OperationCode = 219 };
        // Photon gives the method name and the returned data as separate parameters; here both
        // travel in one string under parameter 0.
        response.Parameters[0] = reply + "\"MethodName\":\"" + method + "\"";
        Later(1, () => Callback(b => b.OnWebRpcResponse(response)));
        return true;
    }

    /// <summary>
    /// The options are ignored and nothing comes back, while PUN also hands an event sent to
    /// ReceiverGroup.All to the sender.
    /// </summary>
    internal static bool RaiseEvent(byte code, object content, RaiseEventOptions options)
    {
        if (PhotonNetwork.room == null)
        {
            Debug.LogWarning("RaiseEvent() failed. Your event is not being sent! Check if your are in a Room");
            return false;
        }
        Record("Event", code.ToString(), content as string ?? (content == null ? null : Pathfinding.Serialization.JsonFx.JsonWriter.Serialize(content)));
        return true;
    }
}
