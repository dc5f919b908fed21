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
                IPEndPoint iep = new IPEndPoint(IPAddress.Broadcast, 27880);
                UDPSocket.SendTo(Encoding.UTF8.GetBytes(UDPBroadcast.ToString()), iep);
                UDPSocket.Close();
            }
        }
    }
}
