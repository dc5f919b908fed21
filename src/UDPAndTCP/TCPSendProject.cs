/*
 * Sends a project description to a device as one JSON line on TCP port 28880 and returns the
 * device's reply text. The request puts the project content and total size under command 2000. The
 * reply is gathered over several reads until it parses as JSON. "connect fail" is returned when
 * connecting fails or when the device closes the connection before the reply is whole.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Newtonsoft.Json.Linq;

namespace DSCreatorDuo.UDPAndTCP {
    public class TCPSendProject
    {
        //傳送專案檔
        public string StartTCPSendProject(string chooseIp, JObject projectContent, long totalSize)
        {
            JObject TCPJSON = new JObject();
            TCPJSON.Add(new JProperty("command", 2000));
            TCPJSON.Add(new JProperty("project_content", projectContent));
            TCPJSON.Add(new JProperty("total_size", totalSize));

            Console.WriteLine("StartTCPSendProject = " + TCPJSON.ToString());
            // Formatting.None keeps the JSON on one line, so the trailing "\n" is the only newline
            // in the message.
            byte[] sendbuffer = System.Text.Encoding.UTF8.GetBytes(TCPJSON.ToString(Newtonsoft.Json.Formatting.None) + "\n");

            IPEndPoint sentRemote = new IPEndPoint(IPAddress.Parse(chooseIp), 28880);
            Socket sendSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            try
            {
                sendSocket.Connect(sentRemote);
            }
            catch (Exception e)
            {
                Console.WriteLine("連線失敗");
                Console.WriteLine(e.ToString());
                sendSocket.Close();
                return "connect fail";
            }

            //傳送Json資料
            sendSocket.SendTo(sendbuffer, sentRemote);
            //等待裝置回復
            EndPoint groupEP = new IPEndPoint(IPAddress.Any, 28880);
            string recvString;
            MemoryStream received = new MemoryStream();
            bool whole = false;
            // The reply can come in several reads: read until it is whole JSON.
            do
            {
                byte[] recv = new byte[4096];

                // On a connected TCP socket this reads from the connection; groupEP is filled in
                // but not used afterwards. A return of 0 means the device closed its side.
                int recvLen = sendSocket.ReceiveFrom(recv, ref groupEP);
                if (recvLen == 0)
                {
                    sendSocket.Close();
                    return "connect fail";
                }
                byte[] recfinl = new byte[recvLen];
                Array.Copy(recv, 0, recfinl, 0, recvLen);
                received.Write(recfinl, 0, recvLen);
                // The whole buffer is decoded again on each pass, so a multi-byte UTF-8 character
                // split across two reads comes out right once the rest arrives.
                recvString = Encoding.UTF8.GetString(received.ToArray());
                // For example, "{\"a\":" fails to parse and the loop reads more, then "{\"a\":1}"
                // parses and ends it. Only JsonReaderException is caught here.
                try { JToken.Parse(recvString); whole = true; } catch (Newtonsoft.Json.JsonReaderException) { }
            } while (!whole);

            sendSocket.Shutdown(SocketShutdown.Both);
            sendSocket.Close();
            return recvString;
        }

    }
}
