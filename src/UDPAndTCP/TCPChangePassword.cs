/*
 * Sends a new password to a device over TCP port 28880. SecurityManager encrypts the password and
 * Base64-encodes it before it goes into a one-line JSON command with code 500. The flow is:
 * connect, send the request ending in a newline, read until a reply with visible text or a closed
 * connection, log the reply, then close. A failed connect raises the static
 * UnableToConnect_delegate event and returns without sending anything.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using DSCreatorDuo.Security;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DSCreatorDuo.UDPAndTCP
{
    public class TCPChangePassword
    {
        public delegate void UnableToConnect();
        public static event UnableToConnect UnableToConnect_delegate;

        public void StartTCPChangePassword(string chooseIp, string password)
        {
            // Only this encrypted Base64 text is placed in the JSON and written to the console
            // log, not the plain password.
            var encryptPassword = SecurityManager.aesEncryptBase64(SecurityManager.AES_Key, SecurityManager.AES_IV, password);

            JObject jsonObject = new JObject();
            jsonObject.Add(new JProperty("command", 500));
            jsonObject.Add(new JProperty("device_password", encryptPassword));

            Console.WriteLine("StartTCPChangePassword = " + jsonObject.ToString());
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
                UnableToConnect_delegate();
                return;
            }

            socketSend.SendTo(sendBytes, iepSend);

            EndPoint ep = new IPEndPoint(IPAddress.Any, 28880);
            byte[] buf;
            int receivedLen;
            byte[] recBytes;
            string receivedString;

            // Each read uses a fresh 4096-byte buffer, and only the bytes of the read that ends
            // the loop are logged.
            while (true)
            {
                buf = new byte[4096];
                receivedLen = socketSend.ReceiveFrom(buf, ref ep);
                recBytes = new byte[receivedLen];
                Array.Copy(buf, 0, recBytes, 0, receivedLen);

                receivedString = System.Text.Encoding.UTF8.GetString(recBytes);

                if (receivedLen == 0 || !string.IsNullOrWhiteSpace(receivedString))
                    break;
            }

            Console.WriteLine(string.Format("StartTCPChangePassword received: {0} from: {1}", receivedString, 28880));

            socketSend.Shutdown(SocketShutdown.Both);
            socketSend.Close();
        }
    }
}
