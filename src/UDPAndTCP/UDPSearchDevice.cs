/*
 * Broadcasts a device search request over UDP port 27880. The request is a JSON object holding
 * command 1000 and this client's MainWindow.UUID. This method only sends, on a short-lived socket
 * of its own, and waits for no reply.
 */
using DSCreatorDuo.AllPage;
using Newtonsoft.Json.Linq;
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace DSCreatorDuo.UDPAndTCP
{
    public class UDPSearchDevice
    {
        //UDP廣播搜索裝置
        public void StartUDPBroadcast()
        {
            JObject UDPBroadcast = new JObject();
            UDPBroadcast.Add(new JProperty("command", 1000));
            UDPBroadcast.Add(new JProperty("uuid", MainWindow.UUID));

            Console.WriteLine("UDPBroadcast = " + UDPBroadcast.ToString());
            using (Socket UDPSocket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp))
            {
                UDPSocket.EnableBroadcast = true;
                UDPSocket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Broadcast, true);
                // DEVICE_SEARCH_ADDRESS, when set (e.g. 127.0.0.1), replaces the broadcast address.
                string searchAddress = Environment.GetEnvironmentVariable("DEVICE_SEARCH_ADDRESS");
                // A value that is not an IP address makes IPAddress.Parse throw FormatException
                // before anything is sent.
                IPAddress target = string.IsNullOrEmpty(searchAddress) ? IPAddress.Broadcast : IPAddress.Parse(searchAddress);
                IPEndPoint iep = new IPEndPoint(target, 27880);
                // The default ToString gives indented JSON, unlike the single-line form that
                // TCPSendProject sends.
                UDPSocket.SendTo(Encoding.UTF8.GetBytes(UDPBroadcast.ToString()), iep);
                UDPSocket.Close();
            }
        }
    }
}
