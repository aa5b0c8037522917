// BD_online_game against the server in stubs/server on a loopback port, reached through http_proxy
// as the README starts it, and the online game scene.
using System;
using System.Net;
using System.Net.Sockets;
using Xunit;

public class OnlineTests
{
	/// <summary>
	/// A free loopback port is found once for the whole class. http_proxy points there, so the
	/// game's requests reach the stub server each test starts on that port.
	/// </summary>
	static readonly int port;

	static OnlineTests()
	{
		// Binding port 0 lets the OS pick a free port. The listener is stopped at once so that
		// GameServer.Start can bind the same port.
		var probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		// This is set in the static constructor, so it is in place before any test in the class
		// creates a Play.
		Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + port);
	}

	[Fact]
	public void CallsKeepTheirStateOnTheServerAndLandInGlobalAndTheMenu()
	{
		var play = new Play();
		var server = GameServer.Start(port);
		try
		{
			Assert.Contains("Connect: ok", play.Do("call BD_online_game account ann"));
			// Random pairing: the first player to ask gets "wait" and sees no opponent when
			// polling. The next player is paired and receives the first player's name, and the
			// first player's poll then returns the second. A player who cancels leaves the queue,
			// so the player after them waits again.
			play.Do("call BD_online_game random_game_true_ ann", "call BD_online_game random_game ann");
			Assert.True(Global.random_game_true);
			Assert.Equal("wait", Global.random_game);
			play.Do("call BD_online_game ozidanie_random_game ann");
			Assert.Equal("wait", Global.random_name_opponent);
			play.Do("call BD_online_game random_game bob");
			Assert.Equal("ann", Global.random_game);
			play.Do("call BD_online_game ozidanie_random_game ann");
			Assert.Equal("bob", Global.random_name_opponent);
			play.Do("call BD_online_game random_game carl", "call BD_online_game cancel_random_game carl", "call BD_online_game random_game dan");
			Assert.Equal("wait", Global.random_game);

			Assert.Contains("level: load_online_game", play.Do("call BD_online_game NewGame ann bob"));
			// FEN fields are joined with [del] instead of spaces in the command, and GetGame is
			// expected to hand them back joined by spaces.
			play.Do("call BD_online_game UpdateGame ann_bob 4k3/8/8/8/4P3/8/8/4K3[del]b[del]-[del]e3[del]0[del]1 e2e4 ann");
			play.Do("call BD_online_game GetGame ann_bob False");
			Assert.Equal("4k3/8/8/8/4P3/8/8/4K3 b - e3 0 1", Global.save_doska_);
			Assert.Equal("e2e4", Global.hod_player);
			// Slot 3 is marked as a game of the second player that waits on them, since the other
			// side sent the last update. Slot 4 is marked as the first player's game but not
			// waiting on them.
			play.Do("call BD_online_game AllMyGame ann_bob bob 3", "call BD_online_game AllWhisMyGame ann_bob ann 4");
			Assert.True(Menu.my_game_a[3] && Menu.game_wait_me[3] && Menu.wis_my_game_a[4]);
			Assert.False(Menu.game_wait_me[4]);
			play.Do("call BD_online_game MyGame bob");
			// The game id maps to the name sent with its last update.
			Assert.Equal("ann", Menu.biblioteka_my_game["ann_bob"]);
			// After DeleteGame the same query clears slot 3.
			play.Do("call BD_online_game DeleteGame ann_bob", "call BD_online_game AllMyGame ann_bob bob 3");
			Assert.False(Menu.my_game_a[3]);

			// The rating is set to 10 and raised by 7, giving 17.
			play.Do("call BD_online_game update_my_reiting ann 10", "call BD_online_game up_reiting ann 7", "call BD_online_game give_my_reiting ann");
			Assert.Equal(17, Global.server_rating);
			// Lowering 17 by 20 yields 0 rather than -3, so the stored rating does not go below
			// zero.
			play.Do("call BD_online_game up_reiting ann -20", "call BD_online_game give_my_reiting ann");
			Assert.Equal(0, Global.server_rating);

			play.Do("call BD_online_game update_time ann");
			// give_time returns Unix seconds from the last update_time, and up to 5 s of drift is
			// allowed.
			var seen = long.Parse(play.Do("call BD_online_game give_time ann").Replace("Connect: ", ""));
			Assert.InRange(DateTimeOffset.UtcNow.ToUnixTimeSeconds() - seen, 0, 5);
		}
		finally
		{
			server.Stop();
		}
		// With the server stopped, the call surfaces as a NetworkApi.Login exception and
		// server_rating keeps its last value of 0.
		Assert.StartsWith("exception: NetworkApi.Login error:", play.Do("call BD_online_game up_reiting ann 5"));
		Assert.Equal(0, Global.server_rating);
	}

	[Fact]
	public void OpponentsMoveFromTheServerIsPlayedInTheOnlineGame()
	{
		var play = new Play();
		var server = GameServer.Start(port);
		try
		{
			// The menu path enters a white game, backs out, enters the lobby, then creates the
			// game and posts white's e2e4.
			play.Do("key", "click newgame", "click type_W", "click Go_back", "click type_2pl", "call BD_online_game NewGame eve fay",
				"call BD_online_game UpdateGame eve_fay rnbqkbnr/pppppppp/8/8/4P3/8/PPPP1PPP/RNBQKBNR[del]b[del]KQkq[del]e3[del]0[del]1 e2e4 eve");
			// GetGame with True, the loading delay and the button enter the online game, and a
			// second later the scene shows the opponent's move split into e2 and e4 with status
			// 21.
			Assert.DoesNotContain("exception", play.Do("call BD_online_game GetGame eve_fay True", "wait 3.1", "click button", "wait 1"));
			Assert.Equal(21, Play.Game.statusTcp);
			Assert.Equal("Oponent's move", Play.Game.message2show);
			Assert.Equal("e2", Global.hod_vrag_o);
			Assert.Equal("e4", Global.hod_vrag_n);
			// The reply e7e5 is posted and fetched, and one second of play lets the scene apply it
			// before the server stops.
			play.Do("call BD_online_game UpdateGame eve_fay rnbqkbnr/pppp1ppp/8/4p3/4P3/8/PPPP1PPP/RNBQKBNR[del]w[del]KQkq[del]e6[del]0[del]2 e7e5 fay", "call BD_online_game GetGame eve_fay False", "wait 1");
		}
		finally
		{
			server.Stop();
		}
		Assert.Equal("bp", Play.Game.C0.c0_D_what_at("e5"));
		Assert.Equal("", Play.Game.C0.c0_D_what_at("e7"));
		// After the reply is played, the turn passes back and the message changes.
		Assert.Equal("Your move...", Play.Game.message2show);
	}
}
