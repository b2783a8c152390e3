/*
 * Calls the form's and editor's private reply parsers by reflection on fixed board replies: task
 * and PC from the last T<n>.PC field, carry and zero from the D= result line, and the source line
 * that a step reply's mnemonic points to. No board is needed; the form only supplies an opened
 * Demo.spin.
 */
using System.IO;
using Xunit;

namespace PropellerDebug.Tests
{
    public class RuleTests
    {
        [Fact]
        public void TaskAndPcComeFromTheLastPcOfTheReply()
        {
            string spin;
            using (MainForm form = Support.OpenDemo(out spin)) {
                Assert.Equal(1, Support.Call(form, "getTask", "t1\nTask: a\nT1.PC 00C Ok> "));
                // The PC field is hex, so 00C gives 12.
                Assert.Equal(12, Support.Call(form, "getPC", "t1\nTask: a\nT1.PC 00C Ok> "));
                // A prefix other than T, or none at all, gives task 0.
                Assert.Equal(0, Support.Call(form, "getTask", "1 \nX3.PC 005 Ok> "));
                Assert.Equal(0, Support.Call(form, "getTask", ".PC 005 Ok> "));
                // A PC field reading COG instead of hex digits gives 0.
                Assert.Equal(0, Support.Call(form, "getPC", "1 \nT0.PC COG Running. Ok> "));
            }
        }

        [Fact]
        public void FlagsFollowTheResultLineOnlyForCZAndZC()
        {
            string spin;
            using (MainForm form = Support.OpenDemo(out spin)) {
                DebugEditor deb = Support.Field<DebugEditor>(form, "deb");
                string[] expected = {
                    "\nD=006 00000000 Z C\nT0.PC 001 Ok> ", "Carry 1", "Zero 1",
                    "\nD=006 00000001\nT0.PC 001 Ok> ", "Carry 1", "Zero 1",
                    "\nD=006 FFFFFFFF C\nT0.PC 001 Ok> ", "Carry 1", "Zero 0",
                    "\nD=006 00000000 Z\nT0.PC 001 Ok> ", "Carry 0", "Zero 1",
                    "1 \nT0.PC 001 Ok> ", "Carry 0", "Zero 0",
                };
                // Rows run in order on one editor, so each starts from the flags the row before
                // left: the second result line has no letters and both stay 1, and the last reply,
                // with no D= line, clears both.
                for (int i = 0; i < expected.Length; i += 3) {
                    Support.Call(deb, "setFlags", expected[i]);
                    Assert.Equal(expected[i + 1], Support.Field<System.Windows.Forms.ToolStripStatusLabel>(form, "sbCarry").Text);
                    Assert.Equal(expected[i + 2], Support.Field<System.Windows.Forms.ToolStripStatusLabel>(form, "sbZero").Text);
                }
            }
        }

        [Fact]
        public void PasmLineScansFromTheListingLineToTheMnemonic()
        {
            string spin;
            using (MainForm form = Support.OpenDemo(out spin)) {
                DebugEditor deb = Support.Field<DebugEditor>(form, "deb");
                string[] source = File.ReadAllLines(spin);
                string step = "\nD=000 00000000\nT1.PC 000 .      : mov      00000000 D:004 00000000 S#003\nT1.PC 000 Ok> ";
                Assert.Equal(32, Support.Call(deb, "PASMline", step, 31, source));
                Assert.Equal(31, Support.Call(deb, "PASMline", "t1\nT1.PC 000 Ok> ", 31, source));
                // With ror on no later line, the expected result is the line count, one past the
                // last index.
                Assert.Equal(source.Length, Support.Call(deb, "PASMline", step.Replace("mov ", "ror "), 31, source));
            }
        }
    }
}
