/*
 * Command-line script: opens the network file named by the first argument through RoadNetworkHost,
 * adds a road with a straight and a circle segment and a right-side lane in its first lane
 * section, sets the author to the current user, saves, then prints the road count, the new road's
 * length and the path.
 */
using System;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace RoadNetworkExample
{
    /// <summary>
    /// Opens a network, adds a road with two segments and one lane, saves it and prints what it did.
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

            IMARoadNetwork network = RoadNetworkHost.Open(args[0]);
            IMARoad road = network.Roads.Add();
            road.Segments.Add("Straight");
            road.Segments.Add("Circle");
            road.LaneSections.Item(0).Lanes.Add(RoadSideTypes.RoadSideRight);
            network.Author = Environment.UserName;
            // A failed save returns 1, the same exit code as a missing argument.
            if (!network.Save())
            {
                Console.WriteLine("could not save " + args[0]);
                return 1;
            }

            Console.WriteLine("roads: " + network.Roads.Count);
            Console.WriteLine("length of " + road.Name + ": " + road.Length + " m");
            Console.WriteLine("written: " + args[0]);
            return 0;
        }
    }
}
