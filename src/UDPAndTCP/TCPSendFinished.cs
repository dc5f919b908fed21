/*
 * Tells a device that a project has finished by sending command code 2001 with the project name
 * over TCP port 28880. It returns the device's reply text. The method returns "0" in two cases:
 * when the connect fails and when the device closes without replying. It raises no event.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DSCreatorDuo.UDPAndTCP
{
    public class TCPSendFinished
    {
        public string StartTCPSendFinished(string chooseIp, string projectName)
        {
            JObject jsonObject = new JObject();
            jsonObject.Add(new JProperty("command", 2001));
            jsonObject.Add(new JProperty("project_name", projectName));

            Console.WriteLine("StartTCPSendFinished = " + jsonObject.ToString());
            byte[] sendBytes = Encoding.UTF8.GetBytes(jsonObject.ToString(Formatting.None) + "\n");

            IPEndPoint iepSend = new IPEndPoint(IPAddress.Parse(chooseIp), 28880);
            Socket socketSend = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

            try
            {
                socketSend.Connect(iepSend);
            }
            catch (Exception e)
            {
                Console.WriteLine("連線失敗");
                Console.WriteLine(e.ToString());
                socketSend.Close();
                return "0";
            }

            socketSend.SendTo(sendBytes, iepSend);

            EndPoint ep = new IPEndPoint(IPAddress.Any, 28880);
            byte[] buf;
            int receivedLen;
            byte[] recBytes;
            string receivedString;

            while (true)
            {
                buf = new byte[4096];
                receivedLen = socketSend.ReceiveFrom(buf, ref ep);
                recBytes = new byte[receivedLen];
                Array.Copy(buf, 0, recBytes, 0, receivedLen);

                // A 0-byte read becomes "0", which is not whitespace, so the loop ends. A caller
                // cannot tell this from a device reply that is literally 0.
                receivedString = receivedLen == 0 ? "0" : System.Text.Encoding.UTF8.GetString(recBytes);

                if (!string.IsNullOrWhiteSpace(receivedString))
                    break;
            }

            // This log line names the device address where the other request classes print the
            // port.
            Console.WriteLine(string.Format("StartTCPSendFinished received: {0} from: {1}", receivedString, chooseIp));

            socketSend.Shutdown(SocketShutdown.Both);
            socketSend.Close();

            return receivedString;
        }
    }
}
