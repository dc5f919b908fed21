/*
 * Uploads one media file to a device over TCP port 28881 and reports the outcome through a
 * callback. The caller sets the IP, project name, hash name, start offset, total size and path
 * through the properties before it calls StartTCPSendMediafile. That method sends a '#'-terminated
 * header and then streams the file from the offset in 1024-byte pieces. A failed connection, a
 * failed send and a completed send each end with a single Callback call carrying the constructor's
 * Index and Deviceindec and a success flag.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using DSCreatorDuo.Dialog;

namespace DSCreatorDuo.UDPAndTCP
{
    public class TCPSendMediafile
    {
        string chooseIp;
        string projectName;
        string md5Name;
        long partialMediaFileSize;
        long mediaFileSize;
        string filePath;

        /// <summary>
        /// Callback, Index and Deviceindec are never used here except to be handed back in the
        /// callback.
        /// </summary>
        UploadingDialog.UploadFileCallback Callback;
        int Index;
        int Deviceindec;

        public TCPSendMediafile(UploadingDialog.UploadFileCallback callback,int index, int deviceindec) {
            Callback=callback;
            Index=index;
            Deviceindec=deviceindec;

        }

        //裝置IP位置
        public string ChooseIp { get { return chooseIp; } set { chooseIp = value; } }
        //傳送專案名稱
        public string ProjectName { get { return projectName; } set { projectName = value; } }
        //媒體mad5檔名
        public string Md5Name { get { return md5Name; } set { md5Name = value; } }
        //媒體要傳送部分尺寸
        public long PartialMediaFileSize { get { return partialMediaFileSize; } set { partialMediaFileSize = value; } }
        //媒體檔案尺寸
        public long MediaFileSize { get { return mediaFileSize; } set { mediaFileSize = value; } }
        public string FilePath { get { return filePath; } set { filePath = value; } }
        //將媒體檔轉換為byte陣列
        public byte[] ConvertToByte(string imageFile)
        {
            Console.WriteLine("ConvertToByte");
            return File.ReadAllBytes(imageFile);
        }
        //TCP開始傳送媒體檔
        public void StartTCPSendMediafile()
        {
            // With project "P", hash "h", offset 0 and size 2048, the header is "P|h|0|2048#".
            string header = projectName + "|" + md5Name + "|" + partialMediaFileSize.ToString() + "|" + mediaFileSize.ToString() + "#";
            Console.WriteLine("StartTCPSendMediafile = " + header);
            byte[] sendbuffer = System.Text.Encoding.UTF8.GetBytes(header);

            IPEndPoint sentRemote = new IPEndPoint(IPAddress.Parse(chooseIp), 28881);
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
                Callback(ChooseIp,projectName,Index,Deviceindec,false);
                return;
            }

            try
            {
                //傳送檔名
                sendSocket.SendTo(sendbuffer, sentRemote);

                // The resume point: sending starts PartialMediaFileSize bytes into the file, and a
                // value of 0 means from the beginning.
                long lastTransferOffset = (PartialMediaFileSize != 0 ? PartialMediaFileSize : 0);
                byte[] sendByte = null;
                long fileSize;

                do
                {
                    sendByte = null;
                    FileInfo fileInfo = new FileInfo(FilePath);
                    // fileSize is the number of bytes left after the offset, not the whole file
                    // length.
                    fileSize = fileInfo.Length - lastTransferOffset;

                    int sendSize = 1024;
                    // For 2500 remaining bytes, the integer division gives 2 full pieces of 1024,
                    // and the line below gives a last piece of 2500 - 2048 = 452 bytes.
                    int messageSize = (int)Math.Floor((decimal)(fileSize / sendSize));
                    int lastMessageSize = (int)(fileSize - (messageSize * sendSize));

                    using (FileStream fStream = new FileStream(FilePath, FileMode.Open, FileAccess.Read))
                    {
                        sendByte = new byte[sendSize];

                        using (BinaryReader binReader = new BinaryReader(fStream))
                        {
                            while (messageSize > 0)
                            {
                                messageSize--;
                                // Seeking before every read keeps the stream position tied to
                                // lastTransferOffset, which also counts the starting offset.
                                fStream.Seek(lastTransferOffset, SeekOrigin.Begin);
                                sendByte = binReader.ReadBytes(sendSize);
                                sendSocket.SendTo(sendByte, 0, sendSize, SocketFlags.None, sentRemote);
                                lastTransferOffset += sendSize;
                            }

                            if (lastMessageSize > 0)
                            {
                                Array.Resize<byte>(ref sendByte, lastMessageSize);
                                fStream.Seek(lastTransferOffset, SeekOrigin.Begin);
                                // ReadBytes returns a new array of exactly the tail length, which
                                // replaces the resized buffer.
                                sendByte = binReader.ReadBytes(lastMessageSize);
                                sendSocket.SendTo(sendByte, 0, lastMessageSize, SocketFlags.None, sentRemote);
                                lastTransferOffset += lastMessageSize;
                            }
                            sendByte = null;
                        }
                    }
                } while (lastTransferOffset < fileSize);

                //辨別Client訊號  把文件傳送完畢之後可以關閉
                sendSocket.Shutdown(SocketShutdown.Both);
                sendSocket.Close();
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
                sendSocket.Close();
                Callback(ChooseIp, projectName, Index, Deviceindec, false);
                return;
            }
            // Success is reported only after the socket has been shut down and closed without an
            // exception.
            Callback(ChooseIp, projectName, Index, Deviceindec, true);
            return;
        }
    }
}
