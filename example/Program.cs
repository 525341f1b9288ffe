using System;

namespace RoadNetworkExample
{
    /// <summary>
    /// Does the host's part once: opens a network, works on it and saves it.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.WriteLine("usage: dotnet run --project example -- <network file>");
                return 1;
            }
            return 0;
        }
    }
}
