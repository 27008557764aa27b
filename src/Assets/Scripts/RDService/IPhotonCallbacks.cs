/// <summary>The connection's callbacks, relayed by PhotonManager to the attached scene controller.</summary>
public interface IPhotonCallbacks
{
    void ConnectedToMaster();
    void ConnectedToPhoton();
    void DisconnectedFromPhoton();
    void ConnectionFailed(string Reason);
    void PlayerConnected(PhotonPlayer Player);
    void PlayerActivityChanged(PhotonPlayer Player);
    void RoomJoined();
    void RoomCreated();
    void RandomRoomJoinFailed();
    void RoomJoinFailed();
    void RoomLeft();
}
