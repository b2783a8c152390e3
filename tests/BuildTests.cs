/*
 * Checks a build of Demo.spin with bstc: the command line and output in the status box, the
 * progress bar and the listing file; then a build with bstc missing from PATH; then
 * Builder.runProgram reading a child's output larger than a pipe holds. Support puts the stubs
 * folder first on PATH, so bstc is found there.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace PropellerDebug.Tests
{
    public class BuildTests
    {
        [Fact]
        public void BuildRunsBstcInTheFilesFolderAndWritesTheListing()
        {
            string spin;
            using (MainForm form = Support.OpenDemo(out spin)) {
                // The copy lies in a folder whose name holds a dot, so the .list name must come
                // from the file's own extension.
                Support.Click(form, "buildToolStripMenuItem");
                string status = Support.Field<TextBox>(form, "textBoxStatus").Text;
                Assert.Contains("\r\nbstc -lm Demo.spin\r\nDemo.spin: 38 lines read, 13 longs laid out\r\n", status);
                Assert.Equal(100, Support.Field<ToolStripProgressBar>(form, "progressBar").Value);
                Assert.Contains("Demo.spin::22 0016(0000) 00 00 00 00 | entry         mov     dira, mask",
                    File.ReadAllLines(Path.ChangeExtension(spin, ".list")));
            }
        }

        [Fact]
        public void BuildWithoutBstcOnPathShowsTheFailureAndTheProgramGoesOn()
        {
            string spin;
            using (MainForm form = Support.OpenDemo(out spin)) {
                string path = Environment.GetEnvironmentVariable("PATH");
                // PATH then holds only the copy's folder, which has no bstc, so neither the click
                // nor runProgram can start the tool.
                Environment.SetEnvironmentVariable("PATH", Path.GetDirectoryName(spin));
                try {
                    Support.Click(form, "toolStripDebugBuild");
                    // runProgram reports the failed start by returning false instead of throwing.
                    Assert.False(new Builder().runProgram(Path.GetDirectoryName(spin), "bstc", "-lm Demo.spin", "",
                        new TextBox(), new ToolStripProgressBar()));
                } finally {
                    // PATH is restored even when an assert fails, since later tests in this
                    // process need the stubs folder on it.
                    Environment.SetEnvironmentVariable("PATH", path);
                }
                Assert.EndsWith(" bstc", Support.Field<TextBox>(form, "textBoxStatus").Text);
                Assert.False(File.Exists(Path.ChangeExtension(spin, ".list")));
                Assert.False(form.IsDisposed);
            }
        }

        [Fact]
        public void OutputLongerThanThePipeHoldsIsReadWhileTheProgramRuns()
        {
            TextBox status = new TextBox();
            // The child ends itself after ten seconds should a full pipe stall it.
            Assert.True(new Builder().runProgram("", "python3",
                "-c \"import signal; signal.alarm(10); print('x' * 100000)\"", "", status, new ToolStripProgressBar()));
            // The whole output arrives, its line closed with CR LF as the status box shows it.
            Assert.Contains(new string('x', 100000) + "\r\n", status.Text);
        }
    }
}
