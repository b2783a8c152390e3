/*
 * Runs an external program with its output and error streams redirected, keeping the window
 * responsive and cycling a progress bar until the program exits. It then appends the command line,
 * the error text and the standard output to a text box, and decides success from that text or from
 * the exit code. Any exception is logged to the console and the text box, and the method returns
 * false.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace PropellerDebug
{
    class Builder
    {
		public bool runProgram(string directory, string progname, string args, string searchout, TextBox tbOut, ToolStripProgressBar pb)
		{
			int i=0;
			bool checkResults;

			Process cl = new Process();

			try {
				cl.StartInfo.CreateNoWindow = true;
				cl.StartInfo.RedirectStandardOutput = true;
				cl.StartInfo.RedirectStandardError = true;
				cl.StartInfo.UseShellExecute = false;

				cl.StartInfo.FileName = progname;
				cl.StartInfo.Arguments = args;

				if (directory.Length > 0) {
					cl.StartInfo.WorkingDirectory = directory;
				}
				cl.Start();
				// Both streams are read while the program runs, so a full pipe cannot stall it.
				Task<string> errText = cl.StandardError.ReadToEndAsync();
				Task<string> outText = cl.StandardOutput.ReadToEndAsync();

				while (!cl.HasExited) {
					Application.DoEvents();

					// i wraps at 1000 and the bar moves only when i ends in 9, so it takes the
					// values 9, 19, ... 99; for example, i = 129 sets it to 29.
					i = (i + 1) % 1000;
					if (i % 10 == 9) {
						pb.Value = (i % 100);
					}
					try {
						Application.DoEvents();
						Thread.Sleep(2);
					}
					catch (Exception ex) {
						Console.WriteLine(ex.Message + " : " + ex.StackTrace);
					}
				}
				pb.Value = 100;
				
				//
				// collect the results from the exe
				//
				
				string st = "\r\n" + progname + " " + args + "\r\n";
				string line;

				// Error text is placed before standard output.
				if (errText.Result.Length > 0) {
					StringReader reader = new StringReader(errText.Result);
					do {
						line = reader.ReadLine();
						st += line + "\r\n";
					} while (reader.Peek() >= 0);
				}
				if (outText.Result.Length > 0) {
					StringReader reader = new StringReader(outText.Result);
					do {
						line = reader.ReadLine();
						st += line + "\r\n";
					} while (reader.Peek() >= 0);
				}
				tbOut.Text += st;
				tbOut.SelectAll();
				tbOut.ScrollToCaret();

				if (searchout.Length > 0) {
					// A searchout containing "Error" is split on ':' and the part after the first
					// colon must be absent, so "Error:fail" succeeds only if "fail" is not found;
					// without a colon, toks[1] throws and the catch returns false. Any other
					// search text must be present. The searched text includes the command-line
					// header.
					if (searchout.IndexOf("Error") >= 0) {
						string[] toks = searchout.Split(new char[] { ':' });

						checkResults = (st.IndexOf(toks[1]) < 0);
					}
					else {
						checkResults = (st.IndexOf(searchout) >= 0);
					}
				}
				else {
					checkResults = (cl.ExitCode == 0);
				}

			}
			catch (Exception ex) {
				Console.WriteLine(ex.Message + " : " + ex.StackTrace + " " + progname);

				tbOut.Text += (ex.Message + " : " + ex.StackTrace + " " + progname);

				// exit early because we have an error here
				tbOut.SelectionStart = tbOut.Text.Length;
				tbOut.ScrollToCaret();
				return false;
			}
			finally {
				// Runs on both the normal and the exception path.
				cl.Dispose();
			}

			return checkResults;
		}
	}
}
