// Stand-in for UnityEngine.Networking's NetworkIdentity (UNet): its connection's address is this
// machine's own, read from its network interfaces (an outside one first, else the loopback).
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace UnityEngine.Networking
{
    public class NetworkConnection { public string address { get; set; } }
    public class NetworkIdentity : Behaviour
    {
        public NetworkConnection connectionToClient
        {
            get
            {
                var address = NetworkInterface.GetAllNetworkInterfaces().OrderBy(n => n.NetworkInterfaceType == NetworkInterfaceType.Loopback)
                    .SelectMany(n => n.GetIPProperties().UnicastAddresses).Select(a => a.Address)
                    .FirstOrDefault(a => a.AddressFamily == AddressFamily.InterNetwork);
                // Unlike UNet, each read builds a new connection whose address is this machine's
                // own IPv4 address, not a client's.
                return new NetworkConnection { address = address?.ToString() };
            }
        }
    }
}
