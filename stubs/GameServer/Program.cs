// Stand-in for the game's server, on 127.0.0.1 at the port given as the first argument (5080 if none).
using Microsoft.Extensions.Hosting;

var port = args.Length > 0 ? int.Parse(args[0]) : 5080;
GameServerStandIn.GameServer.Start(port).WaitForShutdown();
