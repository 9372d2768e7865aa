// Stand-ins for the machines beside the game client, one console program:
//   Peers server       the referee / simulator server (ServerRole)
//   Peers studentpc    the robot's student computer (StudentPcRole)
//   Peers video <n>    the video transmitter on ./COM<n> (VideoRole)
using System;

public static class Program
{
    public static int Main(string[] args)
    {
        string role = args.Length > 0 ? args[0] : string.Empty;
        switch (role)
        {
            case "server":
                ServerRole.Run(args);
                return 0;
            case "studentpc":
                StudentPcRole.Run(args);
                return 0;
            case "video":
                VideoRole.Run(args);
                return 0;
            default:
                Console.Error.WriteLine("usage: Peers server | studentpc | video <n>");
                return 2;
        }
    }
}
