// The game against the computer in the example's game scene: moves, engine, results, take back,
// hint, puzzles, stars and lights.
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests
{
	/// <summary>
	/// The standard opening position, compared against c0_get_FEN after moves are undone or a new
	/// game starts.
	/// </summary>
	const string Start = "rnbqkbnr/pppppppp/8/8/8/8/PPPPPPPP/RNBQKBNR w KQkq - 0 1";

	/// <summary>
	/// Pieces are named piece_ plus their square, and GameObject.Find returns only active objects,
	/// so a hidden or taken piece counts as absent.
	/// </summary>
	static bool Has(string square) { return GameObject.Find("piece_" + square) != null; }

	[Fact]
	public void PlayerMovesOnlyLegallyAndTheEngineAnswersAndTheGameIsSaved()
	{
		var play = new Play();
		play.NewGame("type_W");
		// e2 to e5 is not a legal pawn move, so the pawn must stay on e2.
		play.Do("click plane_e2", "click plane_e5");
		Assert.True(Has("e2"));
		Assert.False(Has("e5"));
		play.Do("click plane_e4", "wait 0.2");
		Assert.False(Has("e2"));
		Assert.True(Has("e4"));
		var reply = Play.Game.C0.c0_D_last_move_was();
		// c0_D_last_move_was gives the from and to squares run together, so characters 2 and 3 are
		// the engine's destination, which must now hold a black piece.
		Assert.Equal("b", Play.Game.C0.c0_D_what_at(reply.Substring(2, 2)).Substring(0, 1));
		Assert.True(Has(reply.Substring(2, 2)));
		// After the engine's reply, the saved game equals the live position.
		Assert.Equal(Play.Game.C0.c0_get_FEN(), PlayerPrefs.GetString("Save_Chess"));
		Assert.Equal(1, PlayerPrefs.GetInt("Save_wite"));
	}

	[Fact]
	public void AsBlackTheEngineOpens()
	{
		var play = new Play();
		play.NewGame("type_B");
		play.Do("wait 0.2");
		// A c0_sidemoves of -1 means black to move, so the engine, playing white, has already
		// opened.
		Assert.Equal(-1, Play.Game.C0.c0_sidemoves);
		Assert.Equal("w", Play.Game.C0.c0_D_what_at(Play.Game.C0.c0_D_last_move_was().Substring(2, 2)).Substring(0, 1));
	}

	[Fact]
	public void ResumedGameEndsInMateWithTheResultScreenAndTheRatingSaved()
	{
		var play = new Play();
		// White has pawns a2, f2, g2, h2 and king g1 against a black rook on b8. After a2a3,
		// black's Rb1 mates on the back rank, giving 0:1.
		PlayerPrefs.SetString("Save_Chess", "1r4k1/5ppp/8/8/8/8/P4PPP/6K1 w - - 0 1");
		PlayerPrefs.SetInt("Save_wite", 1);
		PlayerPrefs.SetInt("Num_scill", 1);
		play.Restart();
		// key leaves the logo, continue_ resumes the saved game, the 3.1 second wait covers the
		// preload screen and button starts play.
		play.Do("key", "click continue_", "wait 3.1", "click button", "click plane_a2", "click plane_a3", "wait 0.2");
		Assert.Equal("Checkmate! 0:1", Play.Game.message2show);
		Assert.Equal(2, Global.rating);
		Assert.DoesNotContain("continue_", play.Do("wait 14", "look"));
		var result = play.Do("click 100 100", "look");
		Assert.Contains("texture blackwins", result);
		Assert.Equal("", PlayerPrefs.GetString("Save_Chess"));
		Assert.Contains("\"Rating: 2\"", play.Do("click continue_", "look"));
		play.Restart();
		Assert.Contains("\"Rating: 2\"", play.Do("key", "look"));
		Assert.DoesNotContain("continue_", play.Do("look"));
	}

	[Fact]
	public void PlayAgainStartsANewGameWithTheSameSettings()
	{
		var play = new Play();
		// White's Rd8 mates at once, since the black king on g8 is boxed in by its own pawns.
		PlayerPrefs.SetString("Save_Chess", "6k1/5ppp/8/8/8/8/5PPP/3R2K1 w - - 0 1");
		PlayerPrefs.SetInt("Save_wite", 1);
		PlayerPrefs.SetInt("Num_scill", 2);
		play.Restart();
		play.Do("key", "click continue_", "wait 3.1", "click button", "click plane_d1", "click plane_d8", "wait 15.1");
		Assert.Contains("level: preloud", play.Do("click rev_"));
		play.Do("wait 3.1", "click button");
		Assert.Equal(Start, Play.Game.C0.c0_get_FEN());
		Assert.Equal(1, Play.Game.C0.c0_side);
		Assert.Equal(1, Play.Game.chess_strength);
	}

	[Fact]
	public void TakeBackUndoesBothSidesLastMoves()
	{
		var play = new Play();
		play.NewGame("type_W");
		// Take back must undo the engine's reply as well as e2e4, giving back the opening position
		// and all 32 pieces.
		play.Do("click plane_e2", "click plane_e4", "wait 0.2", "click TakeBack", "wait 0.1");
		Assert.Equal(Start, Play.Game.C0.c0_get_FEN());
		Assert.True(Has("e2"));
		Assert.False(Has("e4"));
		Assert.Equal(32, Runtime.All().Count(o => o.name.StartsWith("piece_")));
	}

	[Fact]
	public void HintShowsTheEnginesMoveAndPutsTheBoardBack()
	{
		var play = new Play();
		play.NewGame("type_W");
		play.Do("click Bonus", "wait 0.5");
		var start = new c0_4unity_chess();
		start.c0_set_start_position("");
		// The hint is checked against a fresh opening position, so it must be a legal first move
		// for white.
		Assert.True(start.c0_D_can_be_moved(Global.bonus_o, Global.bonus_n));
		Assert.Equal(Start, Play.Game.C0.c0_get_FEN());
		Assert.Equal(1, Play.Game.C0.c0_side);
		Assert.True(Has("e2") && Has("d2") && Has("g1"));
	}

	[Fact]
	public void WonPuzzleOpensTheNextWhichStaysOpenAndCanBeReplayed()
	{
		var play = new Play();
		play.Do("key", "click newgame", "click type_Zadachnik", "click podlozka_zadach", "wait 3.1", "click button");
		// The first puzzle is solved by the mating move from d1 to d8.
		play.Do("click plane_d1", "click plane_d8", "wait 0.1");
		Assert.Equal("Checkmate! 1:0", Play.Game.message2show);
		Assert.Contains("texture Zadacha_wins", play.Do("click 100 100", "look"));
		Assert.Contains("level: preloud", play.Do("click rev_"));
		Assert.Equal(Global.lines_z[0], Global.lines_game);
		Assert.Equal(2, PlayerPrefs.GetInt("Zadachnik_open"));
		play.Do("wait 3.1", "click button", "click plane_d1", "click plane_d8", "wait 0.1", "click 100 100");
		Assert.Contains("level: preloud", play.Do("click continue_"));
		Assert.Equal(Global.lines_z[1], Global.lines_game);
		Assert.Equal(5, Global.rating);
		play.Restart();
		play.Do("key", "click newgame", "click type_Zadachnik");
		// The count of opened puzzles outlives the restart, so three puzzle entries are drawn.
		Assert.Equal(3, Runtime.drawn.Count(d => d.style == "podlozka_zadach"));
	}

	[Fact]
	public void OpponentFigureFollowsTheSkillAndPuzzleMovesCostStars()
	{
		var play = new Play();
		PlayerPrefs.SetInt("Num_scill", 3);
		play.Restart();
		play.Do("key", "click newgame", "click type_W", "click Skill_4", "wait 3.1", "click button");
		Assert.True(GameObject.Find("Pers_4") != null);
		Assert.Null(GameObject.Find("Pers_0"));

		play.Do("click Go_back", "click button_YES", "click newgame", "click type_Zadachnik", "click podlozka_zadach", "wait 3.1", "click button", "wait 0.1");
		Assert.True(GameObject.Find("Pers_0") != null);
		Assert.True(GameObject.Find("Star_1") != null && GameObject.Find("Num_2") != null);
		play.Do("click plane_h2", "click plane_h3", "wait 0.2");
		Assert.True(GameObject.Find("Num_1") != null);
		play.Do("click TakeBack", "wait 0.1");
		Assert.True(GameObject.Find("Num_2") != null);
		play.Do("click plane_h2", "click plane_h3", "wait 0.2", "click plane_g2", "click plane_g3", "wait 0.2");
		Assert.Null(GameObject.Find("Star_1"));
		Assert.True(GameObject.Find("Star_2") != null && GameObject.Find("Num_3") != null);
		Assert.Equal(2, Global.zvezd_sum);

		// 3 moves cost the second star, 2 the third, and the 4 after that the last: the lose screen.
		for (int i = 0; i < 9; i++)
		{
			Assert.DoesNotContain("texture fon_", play.Do("look"));
			// Shuffles the piece between d1 and e1, one move per turn, to spend puzzle moves
			// without solving.
			play.Do(i % 2 == 0 ? "click plane_d1" : "click plane_e1", i % 2 == 0 ? "click plane_e1" : "click plane_d1", "wait 0.2");
		}
		Assert.True(Global.lose_zadacha);
		Assert.Contains("button rev_", play.Do("wait 0.1", "look"));
		Assert.Equal(0, Global.zvezd_sum);
		Assert.Contains("level: FB_Start_connect", play.Do("click continue_"));
		Assert.DoesNotContain("texture fon_", play.Do("click newgame", "click type_W", "click Skill_4", "wait 3.1", "click button", "look"));
	}

	[Fact]
	public void EngineAnswersAreReadInEveryForm()
	{
		var game = new Scriptings();
		game.C0.c0_set_start_position("");
		// Labels before a colon are dropped, and moves come as squares with or without a dash, or
		// in standard notation. Each accepted answer sets engineStatus back to 0.
		foreach (var answer in new[] { "Jester: e2e4", "Crafty: Nf6", "Rybka: g1f3", "Stockfish: b8c6", "d2-d4" })
		{
			game.engineStatus = 3;
			game.EngineAnswer(answer);
			Assert.Equal(0, game.engineStatus);
		}
		// e4, Nf6, Nf3, Nc6, d4 leave black to move, with d3 open for en passant, the half-move
		// count reset by the pawn move and move 3 reached after black's two moves.
		Assert.Equal("r1bqkb1r/pppppppp/2n2n2/8/3PP3/5N2/PPP2PPP/RNBQKB1R b KQkq d3 0 3", game.C0.c0_get_FEN());
		Assert.Equal("My move is d2-d4", game.message2show);
		game.EngineAnswer("Stockfish: a7a6");
		Assert.Equal("Stockfish: a7-a6", game.message2show);
		// e2-e5 is not legal here, so the answer is rejected and the last move stays a7a6.
		game.EngineAnswer("e2-e5");
		Assert.Equal("a7a6", game.C0.c0_D_last_move_was());

		game.C0.c0_start_FEN = "8/P6k/8/8/8/8/8/K7 w - - 0 1";
		game.C0.c0_set_start_position("");
		// A promotion piece named in the answer is kept, so the pawn becomes a white knight rather
		// than a queen.
		game.EngineAnswer("a7-a8=N");
		Assert.Equal("wN", game.C0.c0_D_what_at("a8"));
	}

	[Fact]
	public void AnEngineThatIsNotThereIsDroppedWithItsPendingRequest()
	{
		var game = new Scriptings();
		game.StockfishAccess("YES");
		Assert.True(game.StockfishAccessible);
		game.useStockfish = true;
		game.engineStatus = 3;
		// An engine reported as unreachable is switched off, and its pending request is cleared
		// with an error message.
		game.StockfishAccess("NO");
		Assert.False(game.useStockfish);
		Assert.Equal(0, game.engineStatus);
		Assert.Equal("Stockfishcall error", game.message2show);
		foreach (var name in new[] { "jsJester", "Crafty", "Rybka" })
		{
			game.engineStatus = 3;
			typeof(Scriptings).GetMethod(name + "Access").Invoke(game, new object[] { "NO" });
			Assert.Equal(name + "call error", game.message2show);
		}
	}

	[Fact]
	public void LightsFollowLightsValue()
	{
		var play = new Play();
		play.NewGame("type_W");
		var light1 = GameObject.Find("Light1").light;
		var light2 = GameObject.Find("Light2").light;
		// At the start only Light2 shines, while Light1 already holds intensity 0.738.
		Assert.False(light1.enabled);
		Assert.True(light2.enabled);
		Assert.Equal(0.738f, light1.intensity);
		Play.Game.lightsValue = 2;
		play.Do("wait 0.02");
		Assert.True(light1.enabled && light2.enabled);
		// Value 2 turns both lights on and halves Light1 to 0.369; value 0 then leaves only Light1
		// on, at the full 0.738.
		Assert.Equal(0.369f, light1.intensity);
		Play.Game.lightsValue = 0;
		play.Do("wait 0.02");
		Assert.True(light1.enabled);
		Assert.False(light2.enabled);
		Assert.Equal(0.738f, light1.intensity);
	}
}
