// Stand-in for the outside chess-rules library that Scriptings drives: real chess rules, written from
// its callers, with only the members they use. Squares are named "a1".."h8"; pieces "wp", "bK".
using System;
using System.Collections.Generic;
using System.Linq;

public class c0_4unity_chess
{
	public int c0_side = 1;
	public int c0_sidemoves = 1;
	public bool c0_waitmove;
	public bool c0_moving;
	public string c0_moves2do = "";
	public string c0_start_FEN = "";
	public string c0_become_from_engine = "Q";
	public string c0_moveslist = "";

	const string StartFEN = "rnbqkbnr/pppppppp/8/8/8/8/PPPPPPPP/RNBQKBNR w KQkq - 0 1";
	static readonly int[][] Knight = { new[] { 1, 2 }, new[] { 2, 1 }, new[] { 2, -1 }, new[] { 1, -2 }, new[] { -1, -2 }, new[] { -2, -1 }, new[] { -2, 1 }, new[] { -1, 2 } };
	static readonly int[][] Diagonal = { new[] { 1, 1 }, new[] { 1, -1 }, new[] { -1, 1 }, new[] { -1, -1 } };
	static readonly int[][] Straight = { new[] { 1, 0 }, new[] { -1, 0 }, new[] { 0, 1 }, new[] { 0, -1 } };
	static readonly int[][] AllWays = Diagonal.Concat(Straight).ToArray();

	// Index file + 8 * rank, a1 = 0; "" for an empty square.
	string[] board = Enumerable.Repeat("", 64).ToArray();
	string castling = "KQkq", enPassant = "-", lastMove = "";
	int halfMoves, fullMoves = 1;
	readonly Stack<object[]> history = new Stack<object[]>();

	static int Sq(string name) { return (name[0] - 'a') + 8 * (name[1] - '1'); }
	static string Name(int sq) { return "" + (char)('a' + sq % 8) + (char)('1' + sq / 8); }
	static bool On(int file, int rank) { return file >= 0 && file < 8 && rank >= 0 && rank < 8; }
	static char Opponent(char colour) { return colour == 'w' ? 'b' : 'w'; }

	// Records of five characters: colour, piece, square, separator.
	public string c0_position
	{
		get { return string.Concat(Enumerable.Range(0, 64).Where(i => board[i] != "").Select(i => board[i] + Name(i) + ";")); }
	}

	public void c0_set_start_position(string unused)
	{
		var parts = (c0_start_FEN.Length > 0 ? c0_start_FEN : StartFEN).Trim().Split(' ');
		board = Enumerable.Repeat("", 64).ToArray();
		int rank = 7, file = 0;
		foreach (char ch in parts[0])
		{
			if (ch == '/') { rank--; file = 0; }
			else if (char.IsDigit(ch)) file += ch - '0';
			else board[file++ + 8 * rank] = (char.IsUpper(ch) ? "w" : "b") + (char.ToLower(ch) == 'p' ? 'p' : char.ToUpper(ch));
		}
		c0_sidemoves = parts.Length > 1 && parts[1] == "b" ? -1 : 1;
		castling = parts.Length > 2 ? parts[2] : "-";
		enPassant = parts.Length > 3 ? parts[3] : "-";
		halfMoves = parts.Length > 4 ? int.Parse(parts[4]) : 0;
		fullMoves = parts.Length > 5 ? int.Parse(parts[5]) : 1;
		history.Clear();
		lastMove = c0_moves2do = c0_moveslist = "";
		c0_moving = false;
	}

	public string c0_get_FEN()
	{
		var rows = new List<string>();
		for (int rank = 7; rank >= 0; rank--)
		{
			string row = ""; int empty = 0;
			for (int file = 0; file < 8; file++)
			{
				string p = board[file + 8 * rank];
				if (p == "") { empty++; continue; }
				if (empty > 0) row += empty;
				empty = 0;
				row += p[0] == 'w' ? char.ToUpper(p[1]) : char.ToLower(p[1]);
			}
			rows.Add(empty > 0 ? row + empty : row);
		}
		return string.Join("/", rows) + (c0_sidemoves < 0 ? " b " : " w ") + (castling == "" ? "-" : castling) + " " + enPassant + " " + halfMoves + " " + fullMoves;
	}

	public string c0_D_what_at(string at) { return board[Sq(at)]; }

	public string c0_D_last_move_was() { return lastMove; }

	public bool c0_D_can_be_moved(string from, string to)
	{
		return board[Sq(from)] != "" && Legal(Sq(from)).Contains(Sq(to));
	}

	public bool c0_D_is_check_to_king(string colour) { return InCheck(colour[0]); }

	public bool c0_D_is_mate_to_king(string colour) { return InCheck(colour[0]) && !HasMoves(colour[0]); }

	public bool c0_D_is_pate_to_king(string colour) { return !InCheck(colour[0]) && !HasMoves(colour[0]); }

	// Plays the move and queues it for the animation: "e2e4", a promotion "e7e8[Q]", castling as the
	// king's move then the rook's with code 0, "e1g1h1f1[0]".
	public void c0_move_to(string from, string to)
	{
		int a = Sq(from), b = Sq(to);
		string piece = board[a];
		history.Push(new object[] { board.Clone(), castling, enPassant, lastMove, halfMoves, fullMoves, c0_sidemoves, c0_moveslist });
		bool capture = board[b] != "" || (piece[1] == 'p' && a % 8 != b % 8);
		string entry = from + to, promotion = "";
		if (piece[1] == 'K' && Math.Abs(b - a) == 2) entry += Name(b > a ? a + 3 : a - 4) + Name((a + b) / 2) + "[0]";
		Apply(board, a, b);
		if (piece[1] == 'p' && (b / 8 == 7 || b / 8 == 0))
		{
			promotion = "QRBN".Contains(c0_become_from_engine) && c0_become_from_engine.Length == 1 ? c0_become_from_engine : "Q";
			board[b] = piece[0] + promotion;
			entry += "[" + promotion + "]";
		}
		foreach (var corner in new[] { "a1Q", "h1K", "a8q", "h8k", "e1KQ", "e8kq" })
			if (Sq(corner) == a || Sq(corner) == b)
				castling = new string(castling.Where(c => corner.IndexOf(c, 2) < 0).ToArray());
		enPassant = piece[1] == 'p' && Math.Abs(b - a) == 16 ? Name((a + b) / 2) : "-";
		halfMoves = piece[1] == 'p' || capture ? 0 : halfMoves + 1;
		if (piece[0] == 'b') fullMoves++;
		lastMove = from + to;
		c0_moveslist = (c0_moveslist + " " + from + to + promotion.ToLower()).Trim();
		c0_moves2do += entry;
		c0_moving = true;
	}

	public void c0_take_back()
	{
		if (history.Count == 0) return;
		var s = history.Pop();
		board = (string[])s[0];
		castling = (string)s[1];
		enPassant = (string)s[2];
		lastMove = (string)s[3];
		halfMoves = (int)s[4];
		fullMoves = (int)s[5];
		c0_sidemoves = (int)s[6];
		c0_moveslist = (string)s[7];
	}

	// A move in standard notation ("Nf3", "exd5", "O-O", "e8=Q+") for side colour as from and to
	// squares, a promotion with its piece as "e7e8[Q]"; "" when no legal move fits.
	public string c0_from_Crafty_standard(string move, string colour)
	{
		char c = colour[0];
		string m = move.Trim().TrimEnd('+', '#', '!', '?').Replace("x", "").Replace("-", "").Replace("=", "");
		int home = c == 'w' ? 0 : 56;
		if (m == "OO" || m == "00") m = "K" + Name(home + 6);
		if (m == "OOO" || m == "000") m = "K" + Name(home + 2);
		string promotion = m.Length > 2 && "QRBN".Contains(m[m.Length - 1]) ? m.Substring(m.Length - 1) : "";
		m = m.Substring(0, m.Length - promotion.Length);
		char type = m.Length > 0 && "NBRQK".Contains(m[0]) ? m[0] : 'p';
		if (type != 'p') m = m.Substring(1);
		if (m.Length < 2 || !On(m[m.Length - 2] - 'a', m[m.Length - 1] - '1')) return "";
		string to = m.Substring(m.Length - 2), hint = m.Substring(0, m.Length - 2);
		foreach (int a in Enumerable.Range(0, 64))
		{
			string p = board[a];
			if (p == "" || p[0] != c || (p[1] != type && !(type == 'p' && hint.Length == 2)) || !hint.All(h => Name(a).Contains(h))) continue;
			if (!Legal(a).Contains(Sq(to))) continue;
			bool promotes = p[1] == 'p' && (to[1] == '8' || to[1] == '1');
			return Name(a) + to + (promotes ? "[" + (promotion == "" ? "Q" : promotion) + "]" : "");
		}
		return "";
	}

	// Moves a piece on the given board, with the rook of a castling and the pawn taken en passant.
	static void Apply(string[] squares, int a, int b)
	{
		string piece = squares[a];
		if (piece[1] == 'p' && a % 8 != b % 8 && squares[b] == "") squares[b - (piece[0] == 'w' ? 8 : -8)] = "";
		if (piece[1] == 'K' && Math.Abs(b - a) == 2)
		{
			int rook = b > a ? a + 3 : a - 4;
			squares[(a + b) / 2] = squares[rook];
			squares[rook] = "";
		}
		squares[b] = piece;
		squares[a] = "";
	}

	// Squares the piece on from can reach, or only those it attacks.
	IEnumerable<int> Targets(int from, bool attacksOnly)
	{
		string p = board[from];
		char c = p[0], t = p[1];
		int f = from % 8, r = from / 8;
		if (t == 'p')
		{
			int d = c == 'w' ? 1 : -1;
			foreach (int df in new[] { -1, 1 })
				if (On(f + df, r + d) && (attacksOnly || (board[from + df + 8 * d] != "" && board[from + df + 8 * d][0] != c) || (Name(from + df + 8 * d) == enPassant && r + d == (c == 'w' ? 5 : 2))))
					yield return from + df + 8 * d;
			if (attacksOnly || !On(f, r + d) || board[from + 8 * d] != "") yield break;
			yield return from + 8 * d;
			if (r == (c == 'w' ? 1 : 6) && board[from + 16 * d] == "") yield return from + 16 * d;
			yield break;
		}
		var ways = t == 'N' ? Knight : t == 'B' ? Diagonal : t == 'R' ? Straight : AllWays;
		foreach (var w in ways)
			for (int k = 1; On(f + w[0] * k, r + w[1] * k); k++)
			{
				int to = f + w[0] * k + 8 * (r + w[1] * k);
				if (board[to] == "" || board[to][0] != c) yield return to;
				if (board[to] != "" || t == 'N' || t == 'K') break;
			}
		int home = c == 'w' ? 0 : 56;
		if (attacksOnly || t != 'K' || from != home + 4 || Attacked(from, Opponent(c))) yield break;
		if (castling.Contains(c == 'w' ? 'K' : 'k') && board[home + 5] == "" && board[home + 6] == "" && board[home + 7] == c + "R"
			&& !Attacked(home + 5, Opponent(c)) && !Attacked(home + 6, Opponent(c)))
			yield return home + 6;
		if (castling.Contains(c == 'w' ? 'Q' : 'q') && board[home + 3] == "" && board[home + 2] == "" && board[home + 1] == "" && board[home] == c + "R"
			&& !Attacked(home + 3, Opponent(c)) && !Attacked(home + 2, Opponent(c)))
			yield return home + 2;
	}

	bool Attacked(int sq, char by)
	{
		return Enumerable.Range(0, 64).Any(a => board[a] != "" && board[a][0] == by && Targets(a, true).Contains(sq));
	}

	bool InCheck(char c)
	{
		int king = Array.IndexOf(board, c + "K");
		return king >= 0 && Attacked(king, Opponent(c));
	}

	// Targets that do not leave the mover's own king in check.
	List<int> Legal(int from)
	{
		char c = board[from][0];
		var legal = new List<int>();
		foreach (int to in Targets(from, false).ToList())
		{
			var saved = board;
			board = (string[])board.Clone();
			Apply(board, from, to);
			if (!InCheck(c)) legal.Add(to);
			board = saved;
		}
		return legal;
	}

	bool HasMoves(char c)
	{
		return Enumerable.Range(0, 64).Any(a => board[a] != "" && board[a][0] == c && Legal(a).Count > 0);
	}
}
