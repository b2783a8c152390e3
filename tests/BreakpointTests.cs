/*
 * Drives breakpoints, continue, pause and hover against a Board, which opens MainForm on a copy of
 * Demo.spin and runs a board process on the tests' port, then checks the console, the editor's
 * mark and the task buttons. Each test that talks to the board first starts a debug session with
 * debugToolStripMenuItem1, since breakpoint and hover commands go out over the serial port.
 * Support.Pump runs the message loop between steps, so replies raised off the window's thread
 * reach the controls before the asserts read them.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace PropellerDebug.Tests
{
    public class BreakpointTests
    {
        [Fact]
        public void GutterClickTogglesABreakpointOnTheBoardButNotOnALabelAlone()
        {
            using (Board b = new Board()) {
                b.Click("debugToolStripMenuItem1");
                TextBox console = Support.Field<TextBox>(b.Form, "textBoxConsole");
                // The editor stores the toggled line one lower, 24 becoming 23, and the board's
                // reply to the breakpoint command is echoed in the console.
                b.Editor.toggleBreakpoint(24);
                Support.Pump();
                Assert.Equal(new object[] { 23 }, b.Editor.getBreakpoints().ToArray());
                Assert.EndsWith("b0002\nT0.PC 000 Ok> ", console.Text);
                b.Editor.toggleBreakpoint(24);
                Support.Pump();
                Assert.Empty(b.Editor.getBreakpoints());
                b.Editor.toggleBreakpoint(31);
                Support.Pump();
                Assert.Empty(b.Editor.getBreakpoints());
                Assert.Equal(2, console.Text.Split('b').Length - 1);
            }
        }

        [Fact]
        public void ContinueRunsTheTaskToTheBreakpointAndTurnsItsButtonGreen()
        {
            using (Board b = new Board()) {
                b.Click("debugToolStripMenuItem1");
                b.Editor.toggleBreakpoint(26);
                // Board.Click pumps after the click, so the reply to continue is already in the
                // console when the asserts run.
                b.Click("toolStripButtonContinue");
                Assert.Equal(Color.LimeGreen, Support.Field<ToolStripButton>(b.Form, "toolStripButtonTask0").ForeColor);
                Assert.EndsWith("\nT0.PC 004 Ok> ", Support.Field<TextBox>(b.Form, "textBoxConsole").Text);
            }
        }

        [Fact]
        public void PauseMarksTheBreakpointLineAndTurnsTheButtonBlack()
        {
            using (Board b = new Board()) {
                b.Click("debugToolStripMenuItem1");
                b.Editor.toggleBreakpoint(26);
                b.Click("continueToolStripMenuItem");
                // Pause after continue should stop at the breakpoint, so the marked line equals
                // the line given to toggleBreakpoint.
                b.Click("toolStripButtonPause");
                Assert.Equal(26, b.MarkedLine());
                Assert.Equal(Color.Black, Support.Field<ToolStripButton>(b.Form, "toolStripButtonTask0").ForeColor);
            }
        }

        [Fact]
        public void HoverShowsTheValueOfACogVariableOrARegister()
        {
            using (Board b = new Board()) {
                b.Click("debugToolStripMenuItem1");
                // The hovers follow a single step and cover a cog variable, an immediate jump
                // target, whose tooltip holds two values, and the dira register.
                b.Click("stepInToolStripMenuItem");
                Assert.Equal("$00010000", Hover(b.Editor, 22, "mask"));
                Assert.Equal("$0002 $00000000", Hover(b.Editor, 26, "#loop"));
                Assert.Equal("$00010000", Hover(b.Editor, 22, "dira"));
            }
        }

        [Fact]
        public void GutterClickBesideTheLastLineSelectsIt()
        {
            // A three-line file whose last line has no trailing newline, opened through the
            // registry as at start.
            string spin = Support.DemoCopy();
            File.WriteAllText(spin, "DAT\n              org     0\nentry         jmp     #entry");
            new MyRegistry().setString(MyRegistry.FileNameKey, spin);
            using (MainForm form = new MainForm()) {
                form.Show();
                Support.Pump();
                DebugEditor deb = Support.Field<DebugEditor>(form, "deb");
                // The editor's Top is added to the editor-relative Y so the height matches the
                // gutter panel, and 6 pixels put the click inside the last line's row rather than
                // on its top edge.
                int y = deb.GetPositionFromCharIndex(deb.GetFirstCharIndexFromLine(2)).Y + deb.Top + 6;
                // OnMouseClick is protected, so it is invoked by reflection on the gutter panel.
                typeof(Control).GetMethod("OnMouseClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(
                    Support.Field<Panel>(form, "gutter"), new object[] { new MouseEventArgs(MouseButtons.Left, 1, 5, y, 0) });
                Assert.Equal("entry         jmp     #entry", deb.SelectedText);
            }
        }

        [Fact]
        public void DebugAgainAfterAnEditTakesTheTasksFromTheNewListing()
        {
            using (Board b = new Board()) {
                b.Click("debugToolStripMenuItem1");
                // mFileName is the file the form debugs, here the copy of Demo.spin.
                string spin = Support.Field<string>(b.Form, "mFileName");
                List<string> lines = File.ReadAllLines(spin).ToList();
                // A long inserted at index 21 moves every later line down by one, so the second
                // debug must rebuild the listing for the hover to find mask's value.
                lines.Insert(21, "header        long    1");
                File.WriteAllLines(spin, lines);
                b.Click("debugToolStripMenuItem1");
                Assert.Equal("$00010000", Hover(b.Editor, 27, "mask"));
            }
        }

        /// <summary>Moves the mouse over a word of a line; returns the tooltip's text, titled with the word.</summary>
        static string Hover(DebugEditor deb, int line, string word)
        {
            // The +1 puts the point one character inside the word instead of at its boundary; a
            // missing word gives IndexOf -1 and so the line's first character.
            int index = deb.GetFirstCharIndexFromLine(line) + deb.Lines[line].IndexOf(word) + 1;
            deb.Select(index, 0);
            // Scrolling to the caret keeps the line visible, so GetPositionFromCharIndex gives a
            // point within the editor.
            deb.ScrollToCaret();
            Point at = deb.GetPositionFromCharIndex(index);
            // The 2 pixels move the point down into the text's row; OnMouseMove is protected,
            // hence the reflection call.
            typeof(Control).GetMethod("OnMouseMove", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(deb, new object[] { new MouseEventArgs(MouseButtons.None, 0, at.X, at.Y + 2, 0) });
            ToolTip tip = Support.Field<ToolTip>(deb, "toolTip");
            Assert.Equal(word, tip.ToolTipTitle);
            // The shown text is read from the ToolTip's private tooltip_window control.
            return Support.Field<Control>(tip, "tooltip_window").Text;
        }
    }
}
