/*
 * Shows the app version on the splash screen and, when the shared PhotonManager exists, registers
 * this controller for its connection callbacks and asks it to validate the server. Reaching the
 * master server opens a loading dialog and starts loading the login scene asynchronously. The
 * remaining public callbacks only log or do nothing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ControllerSplash : MonoBehaviour, IPhotonCallbacks
{
    PhotonManager PhotonInstance;
    public Text textAppVersion;
    bool IsGotTokenNo = false;

    void Update()
    {

    }

    // Start is called before the first frame update
    void Start()
    {

        textAppVersion.text = "App Ver : " + Application.version;
        // Without a PhotonManager nothing is attached or validated, and only a log line is
        // written.
        if (PhotonManager.Instance != null)
        {
            PhotonInstance = PhotonManager.Instance;
            PhotonInstance.Attach(this, null);
            PhotonInstance.ValidateServerIsRunning();
        }
        else
        {
            Debug.Log("PhotonManager.Instance was null");
        }


    }

    void OnValidateServer()
    {
        // Connecting here, after validation, is what leads on to ConnectedToMaster.
        PhotonInstance.ConnectToServer();
    }

    public void ConnectedToMaster()
    {
        Debug.Log(this.GetType().Name + ":::ConnectedToMaster()".Colored(Colors.green));
        // The dialog is shown before the scene load starts, and the load's returned operation is
        // not kept.
        GameDialogController.instance.ShowLoadingDialog("Loading");
        
            SceneManager.LoadSceneAsync(Constant.SCENE_LOGIN);
    }

    public void ConnectedToPhoton()
    {
        Debug.Log(this.GetType().Name + ":::ConnectedToPhoton()".Colored(Colors.green));
    }

    public void DisconnectedFromPhoton()
    {
        Debug.Log(this.GetType().Name + ":::DisconnectedFromPhoton()".Colored(Colors.red));
    }

    public void ConnectionFailed(string Reason)
    {
        Debug.Log(this.GetType().Name + ":::ConnectionFailed()".Colored(Colors.red) + "\n" + Reason);
    }

    public void PlayerConnected(PhotonPlayer Player)
    {

    }

    public void PlayerDisconnected(PhotonPlayer Player)
    {

    }

    public void RoomJoined()
    {

    }

    public void RoomCreated()
    {

    }

    public void RandomRoomJoinFailed()
    {

    }

    public void RoomJoinFailed()
    {

    }

    public void RoomLeft()
    {

    }

    public void PlayerActivityChanged(PhotonPlayer Player)
    {

    }
}
