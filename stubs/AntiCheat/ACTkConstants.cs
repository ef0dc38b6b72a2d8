// Stand-in for Code Stage Anti-Cheat Toolkit's CodeStage.AntiCheat.Common (shared constants).
namespace CodeStage.AntiCheat.Common
{
	public static class ACTkConstants
	{
		public const string LOG_PREFIX = "[ACTk] ";
	}
}
