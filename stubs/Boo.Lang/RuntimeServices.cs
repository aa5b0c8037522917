// Stand-in for the Boo runtime that UnityScript-converted code calls: string concatenation only.
namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static string op_Addition(string lhs, char rhs) { return lhs + rhs; }
		public static string op_Addition(string lhs, string rhs) { return lhs + rhs; }
	}
}
