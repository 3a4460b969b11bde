// Stand-in for the game's server, which can't be had here: the three pages that the app posts to,
// under any folder, on 127.0.0.1. Each request's form field p is the request XOR-ed with 5 (the
// protocol's encoding). State lives in memory.
//   Pseudo_Insert.php  "pseudo:NAME:SECURE:"            a new id for a free NAME, else KO
//   Pseudo_update.php  "update:NAME:ID:SECURE"          renames the player: OK, else KO
//   score_update.php   "score:EASY:MEDIUM:HARD:ID:SECURE" keeps the player's bests; answers the boards
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace GameServerStandIn
{
	public static class GameServer
	{
		class Player
		{
			public string Id, Name, Secure;
			public int[] Best = new int[3];
		}

		static readonly string[] Levels = { "score_easy", "score_medium", "score_hard" };

		public static WebApplication Start(int port)
		{
			var builder = WebApplication.CreateSlimBuilder();
			builder.WebHost.UseUrls("http://127.0.0.1:" + port);
			builder.Logging.ClearProviders();
			var app = builder.Build();
			var players = new List<Player>();
			app.Run(async context =>
			{
				var form = await context.Request.ReadFormAsync();
				var request = new string(form["p"].ToString().Select(c => (char)(c ^ 5)).ToArray()).Split(':');
				string answer;
				lock (players)
					answer = Path.GetFileName(context.Request.Path.Value) switch
					{
						"Pseudo_Insert.php" => Insert(players, request[1], request[2]),
						"Pseudo_update.php" => Update(players, request[1], request[2], request[3]),
						"score_update.php" => Scores(players, request),
						_ => null
					};
				if (answer == null)
					context.Response.StatusCode = 404;
				else
					await context.Response.WriteAsync(answer);
			});
			app.Start();
			return app;
		}

		static string Insert(List<Player> players, string name, string secure)
		{
			if (players.Any(p => p.Name == name))
				return "KO";
			var player = new Player { Id = (players.Count + 1).ToString(), Name = name, Secure = secure };
			players.Add(player);
			return player.Id;
		}

		static string Update(List<Player> players, string name, string id, string secure)
		{
			var player = players.FirstOrDefault(p => p.Id == id && p.Secure == secure);
			if (player == null || players.Any(p => p.Name == name && p != player))
				return "KO";
			player.Name = name;
			return "OK";
		}

		static string Scores(List<Player> players, string[] request)
		{
			var player = players.FirstOrDefault(p => p.Id == request[4] && p.Secure == request[5]);
			if (player != null)
				for (int level = 0; level < 3; level++)
					player.Best[level] = Math.Max(player.Best[level], int.Parse(request[level + 1]));
			return new XElement("scores", Levels.Select((level, i) => new XElement("board", new XAttribute("level", level),
				players.OrderByDescending(p => p.Best[i]).Take(10).Select((p, pos) =>
					new XElement("player", new XAttribute("pos", pos + 1), new XAttribute("pseudo", p.Name), new XAttribute("score", p.Best[i])))))).ToString();
		}
	}
}
