// Starts the back-office stand-in (see BackOfficeServer.cs): port as first argument, optional seed file second.
using System;

namespace BackOffice
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 5080;
            var server = BackOfficeServer.Start(port, args.Length > 1 ? args[1] : null);
            Console.WriteLine("Back-office stand-in listening on " + server.Address + "/ (Ctrl+C to stop)");
            System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
        }
    }
}
