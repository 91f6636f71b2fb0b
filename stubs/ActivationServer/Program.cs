// Stand-in for the activation (licence) server: start it with the port to listen on.
using System;
using System.Threading;

namespace ActivationServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port;
            if (args.Length != 1 || !int.TryParse(args[0], out port))
            {
                Console.Error.WriteLine("usage: ActivationServer.exe PORT");
                return 1;
            }
            var host = new ActivationServerHost(port);
            host.Start();
            Console.WriteLine("Activation server stand-in listening on {0}; Ctrl+C stops it.", host.Address);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
