// Stands in for the management server's REST API so the client can be run and tested without it.
// It is not that server: it answers only the calls of the contract (api.md), from memory.

using System;
using System.IO;
using System.Threading;

namespace ServerStandIn;

public static class Program
{
    /// <summary>Arguments: address, port and optionally the data file (default: data.json beside the exe).</summary>
    public static void Main(string[] args)
    {
        if (args.Length < 2)
        {
            Console.Error.WriteLine("Usage: ServerStandIn <address> <port> [data-file]");
            Environment.ExitCode = 1;
            return;
        }
        string dataFile = args.Length > 2 ? args[2] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data.json");
        string prefix = "http://" + args[0] + ":" + args[1] + "/";

        // Serves until the process is killed.
        var server = new Server(dataFile);
        server.Requested += Console.WriteLine;
        server.Start(prefix);
        Console.WriteLine("Listening on " + prefix);
        Thread.Sleep(Timeout.Infinite);
    }
}
