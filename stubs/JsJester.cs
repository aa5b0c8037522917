// Stand-in for the chess engine on the scene object Script1: it hands the position on to Debian's
// stockfish (UCI, /usr/games/stockfish) and answers Scriptings with EngineAnswer ("e2-e4", "e7-e8=Q")
// on the next frame.
using System.Diagnostics;
using System.Threading.Tasks;
using UnityEngine;

public class JsJester : MonoBehaviour
{
	public static int Js_maxDepth = 100;
	public static string EnginePath = "/usr/games/stockfish";

	public int depth = 1;
	Task<string> request;

	// Stockfish searches without end at depth 0, so one ply is the least it is asked for.
	public void JSSetDeep(string level)
	{
		depth = System.Math.Max(1, System.Math.Min(int.Parse(level), Js_maxDepth));
	}

	public void JSRequest(string fen)
	{
		int plies = depth;
		request = Task.Run(() => BestMove(fen, plies));
	}

	void Update()
	{
		if (request == null) return;
		string move = request.Result;
		request = null;
		if (move.Length < 4 || move[0] == '(') move = "";
		else move = move.Substring(0, 2) + "-" + move.Substring(2, 2) + (move.Length > 4 ? "=" + move.Substring(4, 1).ToUpper() : "");
		SendMessage("EngineAnswer", move);
	}

	static string BestMove(string fen, int plies)
	{
		var start = new ProcessStartInfo(EnginePath) { RedirectStandardInput = true, RedirectStandardOutput = true, UseShellExecute = false };
		using (var engine = Process.Start(start))
		{
			engine.StandardInput.WriteLine("position fen " + fen);
			engine.StandardInput.WriteLine("go depth " + plies);
			engine.StandardInput.Flush();
			string line;
			while ((line = engine.StandardOutput.ReadLine()) != null)
				if (line.StartsWith("bestmove"))
				{
					engine.StandardInput.WriteLine("quit");
					return line.Split(' ')[1];
				}
			return "";
		}
	}
}
