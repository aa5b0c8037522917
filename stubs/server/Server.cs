// Stand-in for the game's web server (not the real one): a small console program that answers
// /chess/index.php?method=... for each method BD_online_game sends, from the players and games it keeps
// in memory. Start it with the port as its argument and point http_proxy at it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public class Player
{
	public int rating;
	public long seen;
	public string opponent = "";
}

public class Game
{
	public string name1, name2, board, lastMove = "-", whoLast;
}

public static class GameServer
{
	const string StartBoard = "rnbqkbnr/pppppppp/8/8/8/8/PPPPPPPP/RNBQKBNR[del]w[del]KQkq[del]-[del]0[del]1";
	static readonly Dictionary<string, Player> players = new Dictionary<string, Player>();
	static readonly Dictionary<string, Game> games = new Dictionary<string, Game>();
	static readonly List<string> waiting = new List<string>();

	public static void Main(string[] args)
	{
		Start(int.Parse(args[0]));
		Console.WriteLine("serving /chess/index.php on 127.0.0.1:" + args[0]);
		Thread.Sleep(Timeout.Infinite);
	}

	// Serves on 127.0.0.1:port until the listener is stopped.
	public static TcpListener Start(int port)
	{
		var listener = new TcpListener(IPAddress.Loopback, port);
		listener.Start();
		new Thread(() =>
		{
			try
			{
				while (true)
					using (var client = listener.AcceptTcpClient())
						try { Serve(client.GetStream()); } catch (IOException) { }
			}
			catch (SocketException) { }
		}) { IsBackground = true }.Start();
		return listener;
	}

	static void Serve(Stream stream)
	{
		var reader = new StreamReader(stream, Encoding.ASCII);
		var target = (reader.ReadLine() ?? "").Split(' ').Skip(1).FirstOrDefault() ?? "";
		while (!string.IsNullOrEmpty(reader.ReadLine())) { }
		var path = target.Split('?')[0];
		var query = target.Contains('?') ? target.Substring(target.IndexOf('?') + 1) : "";
		string body;
		int status = 200;
		lock (players)
			body = path.EndsWith("/chess/index.php") ? Answer(query) : null;
		if (body == null) { status = 404; body = "not found"; }
		var bytes = Encoding.UTF8.GetBytes(body);
		var head = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + (status == 200 ? " OK" : " Not Found") + "\r\nContent-Type: text/plain; charset=utf-8\r\nContent-Length: " + bytes.Length + "\r\nConnection: close\r\n\r\n");
		stream.Write(head, 0, head.Length);
		stream.Write(bytes, 0, bytes.Length);
	}

	static Player Account(string name)
	{
		Player p;
		if (!players.TryGetValue(name, out p)) players[name] = p = new Player();
		p.seen = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		return p;
	}

	// The answer to one call, in the form its caller in BD_online_game parses.
	public static string Answer(string query)
	{
		var q = query.Split('&', StringSplitOptions.RemoveEmptyEntries).Select(p => p.Split('=', 2))
			.ToDictionary(p => p[0], p => p.Length > 1 ? WebUtility.UrlDecode(p[1]) : "");
		string name = q.ContainsKey("name") ? q["name"] : "";
		Game game;
		switch (q.ContainsKey("method") ? q["method"] : "")
		{
			case "account":
			case "acc_online":
				Account(name);
				return "ok";
			case "give_time":
				return players.ContainsKey(name) ? players[name].seen.ToString() : "0";
			case "give_reiting":
				return "reiting_game=" + Account(name).rating + "&name=" + name;
			case "update_reiting":
				Account(name).rating = int.Parse(q["reiting"]);
				return "ok";
			case "random_game_true_":
				Account(name).opponent = "";
				return "ok";
			case "get_random_wait":
				// Joins a player already waiting, or waits for one.
				var other = waiting.FirstOrDefault(w => w != name);
				if (other == null)
				{
					if (!waiting.Contains(name)) waiting.Add(name);
					return "wait";
				}
				waiting.Remove(other);
				waiting.Remove(name);
				Account(other).opponent = name;
				Account(name).opponent = other;
				return other;
			case "ozidanie_random_game":
				return Account(name).opponent;
			case "cancel_random_game":
				waiting.Remove(name);
				return "ok";
			case "new_game":
				games[q["name1"] + "_" + q["name2"]] = new Game { name1 = q["name1"], name2 = q["name2"], board = StartBoard, whoLast = q["name2"] };
				return "newgame";
			case "get_game":
				if (!games.TryGetValue(name, out game)) return "no_game";
				return "data_doska=" + game.board + "&data_last_hod=" + game.lastMove + "&who_last=" + game.whoLast;
			case "update_game":
				if (!games.TryGetValue(name, out game)) return "no_game";
				game.board = q["doska"];
				game.lastMove = q["last_hod"];
				game.whoLast = q["who_last"];
				return "ok";
			case "delete_game":
				return games.Remove(name) ? "ok" : "no_game";
			case "all_games":
				// Each game of the player with its opponent, "&" after each.
				return string.Concat(games.Where(g => g.Value.name1 == name || g.Value.name2 == name)
					.Select(g => g.Key + "=" + (g.Value.name1 == name ? g.Value.name2 : g.Value.name1) + "&"));
			case "all_my_games":
				// "game_wait" when the game waits for my_name's move.
				if (!games.TryGetValue(name, out game)) return "no_game<br>";
				return (game.whoLast != q["my_name"] ? "game_wait" : "game_go") + "<br>";
		}
		return "unknown method";
	}
}
