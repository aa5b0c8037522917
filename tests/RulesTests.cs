// The chess rules that Scriptings drives through c0_4unity_chess.
using Xunit;

public class RulesTests
{
	/// <summary>
	/// Builds an engine from a FEN. Board("") yields the standard opening position, as the
	/// take-back test shows.
	/// </summary>
	static c0_4unity_chess Board(string fen)
	{
		var c0 = new c0_4unity_chess { c0_start_FEN = fen };
		c0.c0_set_start_position("");
		return c0;
	}

	/// <summary>
	/// Legality is asserted first, so a failure names the move. c0_sidemoves (1 white, -1 black) is
	/// then negated so that consecutive calls alternate sides.
	/// </summary>
	static void Move(c0_4unity_chess c0, string from, string to)
	{
		Assert.True(c0.c0_D_can_be_moved(from, to), from + to);
		c0.c0_move_to(from, to);
		c0.c0_sidemoves = -c0.c0_sidemoves;
	}

	[Fact]
	public void CastlingBothWaysAndItsRefusals()
	{
		var c0 = Board("r3k2r/8/8/8/8/8/8/R3K2R w KQkq - 0 1");
		Move(c0, "e1", "g1");
		// A castle is recorded as the king's squares, then the rook's, then [0].
		Assert.Equal("e1g1h1f1[0]", c0.c0_moves2do);
		Assert.Equal("wR", c0.c0_D_what_at("f1"));
		Move(c0, "e8", "c8");
		// After both castles no rights remain, the half-move clock is 2 and the move number is 2.
		Assert.Equal("2kr3r/8/8/8/8/8/8/R4RK1 w - - 2 2", c0.c0_get_FEN());

		// Castling is refused without rights and with pieces between king and rook. A rook on f8
		// covers f1, so only the queen side is allowed, and a rook on e7 checks the king, so
		// castling out of check fails.
		Assert.False(Board("r3k2r/8/8/8/8/8/8/R3K2R w - - 0 1").c0_D_can_be_moved("e1", "g1"));
		Assert.False(Board("r3k2r/8/8/8/8/8/8/RN2K1NR w KQkq - 0 1").c0_D_can_be_moved("e1", "g1"));
		Assert.False(Board("r3k2r/8/8/8/8/8/8/RN2K1NR w KQkq - 0 1").c0_D_can_be_moved("e1", "c1"));
		Assert.False(Board("4kr2/8/8/8/8/8/8/R3K2R w KQ - 0 1").c0_D_can_be_moved("e1", "g1"));
		Assert.True(Board("4kr2/8/8/8/8/8/8/R3K2R w KQ - 0 1").c0_D_can_be_moved("e1", "c1"));
		Assert.False(Board("4k3/4r3/8/8/8/8/8/R3K2R w KQ - 0 1").c0_D_can_be_moved("e1", "c1"));
		// The h rook leaving and returning removes the king-side right even though it stands on h1
		// again, while the queen-side right stays.
		var moved = Board("4k3/8/8/8/8/8/8/R3K2R w KQ - 0 1");
		Move(moved, "h1", "h2");
		Move(moved, "e8", "e7");
		Move(moved, "h2", "h1");
		Move(moved, "e7", "e8");
		Assert.False(moved.c0_D_can_be_moved("e1", "g1"));
		Assert.True(moved.c0_D_can_be_moved("e1", "c1"));
	}

	[Fact]
	public void EnPassantOnlyAtOnce()
	{
		var c0 = Board("4k3/3p4/8/4P3/8/8/8/4K3 b - - 0 1");
		Move(c0, "d7", "d5");
		Assert.Equal("4k3/8/8/3pP3/8/8/8/4K3 w - d6 0 2", c0.c0_get_FEN());
		Move(c0, "e5", "d6");
		// The capture removes the pawn on d5, not a piece on d6.
		Assert.Equal("", c0.c0_D_what_at("d5"));
		Assert.Equal("d7d5e5d6", c0.c0_moves2do);

		// Once another move intervenes, the en passant capture is no longer allowed.
		c0 = Board("4k3/3p4/8/4P3/8/8/8/4K3 b - - 0 1");
		Move(c0, "d7", "d5");
		Move(c0, "e1", "e2");
		Move(c0, "e8", "e7");
		Assert.False(c0.c0_D_can_be_moved("e5", "d6"));
	}

	[Fact]
	public void PromotionToEachPiece()
	{
		foreach (var piece in new[] { "Q", "R", "B", "N" })
		{
			var c0 = Board("8/P6k/8/8/8/8/8/K7 w - - 0 1");
			// c0_become_from_engine chooses the promotion piece, which is also written in brackets
			// in moves2do.
			c0.c0_become_from_engine = piece;
			Move(c0, "a7", "a8");
			Assert.Equal("w" + piece, c0.c0_D_what_at("a8"));
			Assert.Equal("a7a8[" + piece + "]", c0.c0_moves2do);
		}
	}

	[Fact]
	public void CheckMateStalemateAndPins()
	{
		// Rd8 gives mate because black's own pawns block the king's escape, and white is not
		// mated.
		var c0 = Board("6k1/5ppp/8/8/8/8/8/3R2K1 w - - 0 1");
		Assert.False(c0.c0_D_is_check_to_king("b"));
		Move(c0, "d1", "d8");
		Assert.True(c0.c0_D_is_check_to_king("b"));
		Assert.True(c0.c0_D_is_mate_to_king("b"));
		Assert.False(c0.c0_D_is_mate_to_king("w"));

		// The queen on b6 leaves the black king no move without giving check, so it is stalemate
		// and not mate. Bare kings are neither.
		Assert.True(Board("k7/8/1Q6/8/8/8/8/K7 b - - 0 1").c0_D_is_pate_to_king("b"));
		Assert.False(Board("k7/8/1Q6/8/8/8/8/K7 b - - 0 1").c0_D_is_mate_to_king("b"));
		Assert.False(Board("k7/8/8/8/8/8/8/K7 b - - 0 1").c0_D_is_pate_to_king("b"));

		// The bishop is pinned on the e-file and cannot leave it. The king can step off the file
		// to d2 but not along it to e3, which the rook still covers.
		var pinned = Board("4r1k1/8/8/8/8/8/4B3/4K3 w - - 0 1");
		Assert.False(pinned.c0_D_can_be_moved("e2", "d3"));
		Assert.True(Board("4r1k1/8/8/8/8/8/4K3/8 w - - 0 1").c0_D_can_be_moved("e2", "d2"));
		Assert.False(Board("4r1k1/8/8/8/8/8/4K3/8 w - - 0 1").c0_D_can_be_moved("e2", "e3"));
	}

	[Fact]
	public void TakeBackRestoresPositionRightsAndSide()
	{
		var c0 = Board("");
		Move(c0, "e2", "e4");
		Move(c0, "e7", "e5");
		Move(c0, "e1", "e2");
		Assert.Equal("e1e2", c0.c0_D_last_move_was());
		// Take-back restores the FEN with its e6 target and side to move, and the last move
		// becomes e7e5.
		c0.c0_take_back();
		Assert.Equal("rnbqkbnr/pppp1ppp/8/4p3/4P3/8/PPPP1PPP/RNBQKBNR w KQkq e6 0 2", c0.c0_get_FEN());
		Assert.Equal("e7e5", c0.c0_D_last_move_was());
		c0.c0_take_back();
		c0.c0_take_back();
		Assert.Equal("rnbqkbnr/pppppppp/8/8/8/8/PPPPPPPP/RNBQKBNR w KQkq - 0 1", c0.c0_get_FEN());
		// After every move is undone, the last move is empty.
		Assert.Equal("", c0.c0_D_last_move_was());
	}

	[Fact]
	public void PositionRecordsAndFenRoundTrip()
	{
		const string fen = "r3k2r/pp1n1ppp/8/2pP4/8/5N2/PPP2PPP/R3K2R w Kq c6 3 12";
		var c0 = Board(fen);
		Assert.Equal(fen, c0.c0_get_FEN());
		// c0_position lists pieces as colour, letter and square, each followed by a semicolon.
		Assert.Equal("wRa1;wKe1;", c0.c0_position.Substring(0, 10));
		Assert.Equal("bp", c0.c0_D_what_at("c5"));
		Assert.Equal("", c0.c0_D_what_at("c4"));
		Assert.Equal(-1, Board("4k3/8/8/8/8/8/8/4K3 b - - 0 1").c0_sidemoves);
	}

	[Fact]
	public void StandardNotationIsReadForTheSideToMove()
	{
		// SAN is read for the given side only: a file letter disambiguates knights, promotions go
		// in brackets, castles become king moves, and "" comes back when no piece of that side can
		// make the move.
		var c0 = Board("r3k2r/1P6/8/3p4/4P3/8/3N4/R3K1NR w KQkq - 0 1");
		Assert.Equal("g1f3", c0.c0_from_Crafty_standard("Ngf3", "w"));
		Assert.Equal("e4d5", c0.c0_from_Crafty_standard("exd5", "w"));
		Assert.Equal("e1c1", c0.c0_from_Crafty_standard("O-O-O", "w"));
		Assert.Equal("e8g8", c0.c0_from_Crafty_standard("O-O", "b"));
		Assert.Equal("b7a8[N]", c0.c0_from_Crafty_standard("bxa8=N+", "w"));
		Assert.Equal("b7b8[Q]", c0.c0_from_Crafty_standard("b8=Q", "w"));
		Assert.Equal("d2f3", c0.c0_from_Crafty_standard("Ndf3", "w"));
		Assert.Equal("", c0.c0_from_Crafty_standard("Nf3", "b"));
		Assert.Equal("", c0.c0_from_Crafty_standard("Ke3", "w"));
	}
}
