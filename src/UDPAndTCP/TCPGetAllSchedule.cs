/*
 * Fetches schedule data from a device and returns the raw JSON text of its reply, using command
 * code 1000 over TCP port 28880. Every read is added to a MemoryStream, and the whole buffer is
 * parsed again after each read. A failed connect returns string.Empty and raises no event.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DSCreatorDuo.UDPAndTCP
{
    public class TCPGetAllSchedule
    {
        public string StartTCPGetAllSchedule(string chooseIp)
        {
            JObject jsonObject = new JObject();
            jsonObject.Add(new JProperty("command", 1000));

            Console.WriteLine("StartTCPGetAllSchedule = " + jsonObject.ToString());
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
                return string.Empty;
            }

            socketSend.SendTo(sendBytes, iepSend);

            EndPoint ep = new IPEndPoint(IPAddress.Any, 28880);
            byte[] buf;
            int receivedLen;
            byte[] recBytes;
            string receivedString;
            // Holds all bytes read so far. Decoding the whole buffer each time also keeps intact a
            // UTF-8 character split across two reads.
            MemoryStream received = new MemoryStream();

            // The reply can come in several reads: read until it is whole JSON or the device closes.
            while (true)
            {
                buf = new byte[4096];
                receivedLen = socketSend.ReceiveFrom(buf, ref ep);
                recBytes = new byte[receivedLen];
                Array.Copy(buf, 0, recBytes, 0, receivedLen);
                received.Write(recBytes, 0, receivedLen);

                receivedString = System.Text.Encoding.UTF8.GetString(received.ToArray());

                if (receivedLen == 0)
                    break;
                // Example: reads of {"items":[ and then 1]} fail to parse after the first read and
                // succeed after the second, which ends the loop. If the device closes first, the
                // text so far is returned even when it is not valid JSON.
                try { JToken.Parse(receivedString); break; } catch (JsonReaderException) { }
            }

            socketSend.Shutdown(SocketShutdown.Both);
            socketSend.Close();

            return receivedString;
        }
    }
}
