/*
 * Runs an external command with the given arguments in a hidden process without the shell, reads
 * its standard output, waits for it to end and returns its exit code.
 */
using System.Diagnostics;

namespace VenusCore.Gears.Batch
{
	/// <summary>
	/// バッチを実行するランチャー。
	/// </summary>
	public class BatchLauncher : IBatchLauncher
	{
		public int Run( string command , string args ) {
			Process p = new Process();
			p.StartInfo.FileName = command;
			p.StartInfo.UseShellExecute = false;
			p.StartInfo.RedirectStandardOutput = true;
			p.StartInfo.RedirectStandardInput = false;
			p.StartInfo.CreateNoWindow = true;
			p.StartInfo.Arguments = args;
			p.Start();

			// Output is read to the end before waiting, so the child cannot stall on a full output
			// pipe; the text itself is thrown away.
			p.StandardOutput.ReadToEnd();
			p.WaitForExit();
			int code = p.ExitCode;
			p.Close();
			return code;
		}
	}
}
