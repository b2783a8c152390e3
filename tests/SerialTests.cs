/*
 * Runs the debugger against a Board over the tests' serial port: download with build options, step
 * and step over with their flags, switching tasks, the key console, reply buffering in DebugPort,
 * the ComPort dialog's stored choices, and menu clicks with no file open. Replies come through
 * DataReceived, which SerialEvents raises on a background thread for ports held in form fields, so
 * each action is followed by a pump of the message loop before the asserts.
 */
using System.IO.Ports;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace PropellerDebug.Tests
{
    public class SerialTests
    {
        [Fact]
        public void DebugDownloadsNamesTheTasksAndMarksTheFirstEntry()
        {
            using (Board b = new Board()) {
                // Options from this box go between -lm and the -d port argument of the bstc
                // command.
                Support.Field<ToolStripTextBox>(b.Form, "toolStripBuildToolOptions").Text = "-p2 -f";
                b.Click("debugToolStripMenuItem1");
                Assert.Contains("\r\nbstc -lm -p2 -f -d " + Board.Port + " Demo.spin\r\n",
                    Support.Field<TextBox>(b.Form, "textBoxStatus").Text);
                // Task buttons take their names from the listing's entry labels, and the mark
                // starts on the first task's entry line.
                Assert.Equal("entry", Support.Field<ToolStripButton>(b.Form, "toolStripButtonTask0").Text);
                Assert.Equal("count", Support.Field<ToolStripButton>(b.Form, "toolStripButtonTask1").Text);
                Assert.Equal(22, b.MarkedLine());
            }
        }

        [Fact]
        public void StepMovesTheMarkToTheNextInstruction()
        {
            using (Board b = new Board()) {
                // The toolbar download button starts the session as the menu item does; one step
                // moves the mark one line on.
                b.Click("toolStripDebugDownload");
                b.Click("stepInToolStripMenuItem");
                Assert.Equal(23, b.MarkedLine());
                Assert.Equal("Zero 0", b.Status("sbZero"));
            }
        }

        [Fact]
        public void StepOverMovesTheMarkAndAMovOfZeroSetsZero()
        {
            using (Board b = new Board()) {
                b.Click("debugToolStripMenuItem1");
                b.Click("toolStripDebugStepOver");
                b.Click("stepOverToolStripMenuItem");
                Assert.Equal(24, b.MarkedLine());
                Assert.Equal("Zero 1", b.Status("sbZero"));
                Assert.Equal("Carry 0", b.Status("sbCarry"));
            }
        }

        [Fact]
        public void TaskButtonsSwitchTasksAndTakeTheNameFromTheReply()
        {
            using (Board b = new Board()) {
                b.Click("debugToolStripMenuItem1");
                b.Click("toolStripButtonTask1");
                Assert.True(Support.Field<ToolStripButton>(b.Form, "toolStripButtonTask1").Checked);
                Assert.Equal("1", b.Status("sbCogTask"));
                Assert.Equal(31, b.MarkedLine());
                b.Click("toolStripButtonTask0");
                Assert.False(Support.Field<ToolStripButton>(b.Form, "toolStripButtonTask1").Checked);
                // Back on task 0, the button's name comes from the board's reply, blink, not from
                // the listing's entry label.
                Assert.Equal("blink", Support.Field<ToolStripButton>(b.Form, "toolStripButtonTask0").Text);
                Assert.Equal(22, b.MarkedLine());
            }
        }

        [Fact]
        public void ConsoleSendsEachKeyAndShowsTheReply()
        {
            using (Board b = new Board()) {
                TextBox console = Support.Field<TextBox>(b.Form, "textBoxConsole");
                // OnKeyPress is protected; the key goes to the board at once and its echo and
                // prompt return to the console after the pump.
                typeof(Control).GetMethod("OnKeyPress", System.Reflection.BindingFlags.NonPublic
                    | System.Reflection.BindingFlags.Instance).Invoke(console, new object[] { new KeyPressEventArgs('x') });
                Support.Pump();
                Assert.Contains("x \nT0.PC 000 Ok> ", console.Text);
            }
        }

        [Fact]
        public void StepPauseTasksAndDebugWithNoFileOpenLeaveTheWindowUp()
        {
            // An empty file name in the registry opens the window with no file.
            new MyRegistry().setString(MyRegistry.FileNameKey, "");
            using (MainForm form = new MainForm()) {
                form.Show();
                foreach (string item in new[] { "stepInToolStripMenuItem", "stepOverToolStripMenuItem",
                        "pauseToolStripMenuItem", "toolStripButtonTask1", "debugToolStripMenuItem1" }) {
                    Support.Click(form, item);
                }
                // The task button still sets the cog task to 1 without a session.
                Assert.Equal("1", Support.Field<ToolStripStatusLabel>(form, "sbCogTask").Text);
                // Debug with no file ends in an exception whose message is written to the status
                // box, and the window stays open.
                Assert.Contains("\r\nLength cannot be less than zero.", Support.Field<TextBox>(form, "textBoxStatus").Text);
            }
        }

        [Fact]
        public void RepliesOverSeveralReceiveEventsAreKeptWholeAndShownOnce()
        {
            using (Board b = new Board()) {
                TextBox console = Support.Field<TextBox>(b.Form, "textBoxConsole");
                // This port is a local, not a form field, so SerialEvents never raises its
                // DataReceived and RxData is called by hand.
                SerialPort serial = new SerialPort();
                DebugPort port = new DebugPort();
                port.init(serial, console);
                // Before open, expect returns null.
                Assert.Null(port.expect("Ok", 1));
                port.open();
                foreach (string key in new[] { "1", "x" }) {
                    serial.Write(key);
                    // The 200 ms wait lets the whole reply arrive so one RxData call reads it.
                    Thread.Sleep(200);
                    // Raised off the window's thread, as the serial port raises DataReceived.
                    Thread rx = new Thread(() => port.RxData(serial, null));
                    rx.Start();
                    rx.Join();
                }
                port.close();
                // Both replies sit in the buffer whole and in order after the port closes.
                Assert.Equal("1 \nT0.PC 000 Ok> x \nT0.PC 000 Ok> ", port.getBuffer());
                Support.Pump();
                // The console changes only once the message loop runs, and then shows each reply
                // once.
                Assert.Equal("1 \nT0.PC 000 Ok> x \nT0.PC 000 Ok> ", console.Text);
            }
        }

        [Fact]
        public void ComPortDialogListsThePortsAndOkKeepsTheChoiceForTheNextDebug()
        {
            using (Board b = new Board()) {
                b.Click("portToolStripMenuItem");
                // The menu item leaves the dialog open, so it is found among the open forms.
                CommOptions dialog = Application.OpenForms.OfType<CommOptions>().Single();
                Assert.Contains(Board.Port, Support.Field<ComboBox>(dialog, "cbPort").Items.Cast<string>());
                Support.Field<ComboBox>(dialog, "cbParity").SelectedItem = "Odd";
                Support.Field<ComboBox>(dialog, "cbStopBits").SelectedItem = "1.5";
                Board.ChoosePort(dialog, Board.Port, "57600");
                // A fresh dialog reads back every choice, so Ok kept them beyond the dialog's
                // life.
                CommOptions again = new CommOptions();
                Assert.Equal((short)Parity.Odd, again.getParity());
                Assert.Equal((short)StopBits.OnePointFive, again.getStopBits());
                Assert.Equal(Board.Port, again.getCommPort());
                Assert.Equal(57600, again.getSpeed());
                // The next debug uses the stored port and speed, and task names still arrive at
                // 57600.
                b.Click("debugToolStripMenuItem1");
                Assert.Contains(" -d " + Board.Port + " ", Support.Field<TextBox>(b.Form, "textBoxStatus").Text);
                Assert.Equal(57600, Support.Field<System.IO.Ports.SerialPort>(b.Form, "comport").BaudRate);
                Assert.Equal("entry", Support.Field<ToolStripButton>(b.Form, "toolStripButtonTask0").Text);
            }
        }
    }
}
