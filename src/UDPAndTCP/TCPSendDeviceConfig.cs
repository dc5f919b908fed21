/*
 * Sends a settings object to a device and reports how the device answered. The object goes under
 * command code 2003 in one-line JSON over TCP port 28880. The method returns 1 when the reply's
 * result field reads as the string "1" and 0 for any other result value. It returns -1 when the
 * connect fails or the reply has no visible text. Every outcome except 1 also raises the static
 * UnableToSave_delegate event.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DSCreatorDuo.UDPAndTCP
{
    public class TCPSendDeviceConfig
    {
        public delegate void UnableToSave();
        public static event UnableToSave UnableToSave_delegate;

        public int StartTCPSendDeviceConfig(string chooseIp, JObject settingsObj)
        {
            JObject jsonObject = new JObject();
            jsonObject.Add("command", 2003);
            // settingsObj is embedded as a nested JSON object under "settings", not as a string.
            jsonObject.Add("settings", settingsObj);

            Console.WriteLine("StartTCPSendDeviceConfig = " + jsonObject.ToString());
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
                UnableToSave_delegate();
                return -1;
            }

            socketSend.SendTo(sendBytes, iepSend);

            EndPoint ep = new IPEndPoint(IPAddress.Any, 28880);
            byte[] buf;
            int receivedLen;
            byte[] recBytes;
            string receivedString;

            // Both branches return, so the body runs once and the first read decides the outcome.
            while (true)
            {
                buf = new byte[4096];
                receivedLen = socketSend.ReceiveFrom(buf, ref ep);
                recBytes = new byte[receivedLen];
                Array.Copy(buf, 0, recBytes, 0, receivedLen);

                receivedString = System.Text.Encoding.UTF8.GetString(recBytes);
                if (!string.IsNullOrWhiteSpace(receivedString))
                {
                    Console.WriteLine(string.Format("StartTCPSendDeviceConfig received: {0} from: {1}", receivedString, 28880));
                    socketSend.Shutdown(SocketShutdown.Both);
                    socketSend.Close();

                    // The reply must be a JSON object with a result field. {"result":"1"} and
                    // {"result":1} both give "1" through Value<string>, while {"result":"0"} gives
                    // 0.
                    if (JObject.Parse(receivedString)["result"].Value<string>() == "1")
                        return 1;
                    else
                    {
                        UnableToSave_delegate();
                        return 0;
                    }
                }
                else
                {
                    // This branch covers a whitespace-only reply and a 0-byte read, where the
                    // device closed without answering.
                    socketSend.Shutdown(SocketShutdown.Both);
                    socketSend.Close();

                    UnableToSave_delegate();
                    return -1;
                }
            }
        }
    }
}
