// Stands in for a signage player device. Starts one Device on the given address and runs until
// the process is stopped (Ctrl+C).
// Options: --name NAME, --address IP (default 127.0.0.1), --password TEXT (the Base64 AES text a
// device holds once command 500 has set a password; default none), --free GB (default 32).
using System;
using System.Globalization;
using System.Threading;

namespace DeviceStandIn
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            string name = "Stand-in";
            string address = "127.0.0.1";
            string password = "";
            double freeGB = 32;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--name": name = args[i + 1]; break;
                    case "--address": address = args[i + 1]; break;
                    case "--password": password = args[i + 1]; break;
                    case "--free": freeGB = double.Parse(args[i + 1], CultureInfo.InvariantCulture); break;
                    default: Console.WriteLine("unknown option " + args[i]); return;
                }
            }

            Device device = new Device(name, address, password, freeGB);
            device.Start();
            Console.WriteLine("Device stand-in \"{0}\" on {1}: UDP 27880, TCP 28880 and 28881. Ctrl+C stops it.", name, address);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
