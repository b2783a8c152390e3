/*
 * Checks start, exit and help on a MainForm opened on a copy of Demo.spin named in the registry,
 * as at program start; no board is involved.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace PropellerDebug.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartOpensTheFileNamedInTheRegistryWithLineNumbers()
        {
            string spin;
            using (MainForm form = Support.OpenDemo(out spin)) {
                DebugEditor deb = Support.Field<DebugEditor>(form, "deb");
                Assert.Equal(File.ReadAllText(spin), deb.Text);
                Assert.Equal(spin, deb.getFileName());
                // The line-number box tb pairs with the editor, each number with a leading space
                // and ending in CR LF.
                Assert.StartsWith(" 1\r\n 2\r\n", Support.Field<TextBox>(form, "tb").Text);
            }
        }

        [Fact]
        public void ExitClosesTheMainWindow()
        {
            string spin;
            // No using block, since Exit is expected to dispose the form itself.
            MainForm form = Support.OpenDemo(out spin);
            Support.Click(form, "exitToolStripMenuItem");
            Assert.True(form.IsDisposed);
        }

        [Fact]
        public void UserGuideShowsTheHelpWindow()
        {
            string spin;
            using (MainForm form = Support.OpenDemo(out spin)) {
                Support.Click(form, "userHelpToolStripMenuItem");
                HelpForm help = Application.OpenForms.OfType<HelpForm>().Single();
                Assert.True(help.Visible);
                Assert.Contains("Help->User Guide        Show this window.", Support.Field<RichTextBox>(help, "HelpRtf").Text);
                // Closing the help window keeps it out of Application.OpenForms for the tests that
                // follow.
                help.Close();
            }
        }
    }
}
