using System;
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
            byte[] sendbuffer = System.Text.Encoding.UTF8.GetBytes(TCPJSON.ToString(Newtonsoft.Json.Formatting.None) + "\n");

            IPEndPoint sentRemote = new IPEndPoint(IPAddress.Parse(chooseIp), 28880);
            Socket SendSocket1 = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            try
            {
                SendSocket1.Connect(sentRemote);
            }
            catch (Exception e)
            {
                Console.WriteLine("連線失敗");
                Console.WriteLine(e.ToString());
                return "connect fail";
            }

            //傳送Json資料
            SendSocket1.SendTo(sendbuffer, sentRemote);
            //等待裝置回復
            IPEndPoint sender = new IPEndPoint(IPAddress.Any, 28880);
            EndPoint groupEP = sender;
            string recvString;
            do
            {
                byte[] recv = new byte[4096];

                int recvLen = SendSocket1.ReceiveFrom(recv, ref groupEP);
                if (recvLen == 0)
                {
                    return "connect fail";
                }
                byte[] recfinl = new byte[recvLen];
                Array.Copy(recv, 0, recfinl, 0, recvLen);
                recvString = Encoding.UTF8.GetString(recfinl);
            } while (String.IsNullOrWhiteSpace(recvString));

            return recvString;
        }

    }
}
