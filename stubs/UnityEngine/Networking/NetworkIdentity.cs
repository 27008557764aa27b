// Stand-in for UnityEngine.Networking's NetworkIdentity (UNet): a client outside a UNet server has
// no connection.
namespace UnityEngine.Networking
{
    public class NetworkConnection { public string address { get; set; } }
    public class NetworkIdentity : Behaviour
    {
        public NetworkConnection connectionToClient { get { return null; } }
    }
}
