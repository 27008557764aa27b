/// <summary>The server's answers to WebRPCs and the game events it sends, relayed by PhotonManager.</summary>
public interface IServerResponceCallBacks
{
    void OnWebRpcResponse(ExitGames.Client.Photon.OperationResponse response);
    void OnPhotonEventResponce(byte eventcode, object content, int senderid);
}
