using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace PropellerDebug.Tests
{
    /// <summary>
    /// The board stand-in on the tests' own port, chosen in the ComPort dialog, and a main window
    /// opened on a copy of Demo.spin that talks to it.
    /// </summary>
    sealed class Board : IDisposable
    {
        public const string Port = "/dev/ttyUSB7";
        readonly Process board;
        public readonly MainForm Form;

        public Board()
        {
            ProcessStartInfo start = new ProcessStartInfo("python3",
                Path.Combine(Support.Root, "stubs", "propeller.py") + " " + Port);
            start.UseShellExecute = false;
            start.RedirectStandardOutput = true;
            board = Process.Start(start);
            Assert.Equal(Port, board.StandardOutput.ReadLine());
            ChoosePort(new CommOptions(), Port, "115200");
            string spin;
            Form = Support.OpenDemo(out spin);
        }

        /// <summary>Chooses the port and speed in the ComPort dialog and clicks Ok.</summary>
        public static void ChoosePort(CommOptions dialog, string port, string speed)
        {
            dialog.Show();
            Support.Field<ComboBox>(dialog, "cbPort").SelectedItem = port;
            Support.Field<ComboBox>(dialog, "cbSpeed").SelectedItem = speed;
            Support.Field<Button>(dialog, "butok").PerformClick();
            dialog.Dispose();
        }

        public DebugEditor Editor {
            get { return Support.Field<DebugEditor>(Form, "deb"); }
        }

        public string Status(string label)
        {
            return Support.Field<ToolStripStatusLabel>(Form, label).Text;
        }

        public void Click(string item)
        {
            Support.Click(Form, item);
            Support.Pump();
        }

        /// <summary>The line the editor marks: where the selection stands, with a yellow background.</summary>
        public int MarkedLine()
        {
            DebugEditor deb = Editor;
            int start = deb.SelectionStart;
            deb.Select(start, 1);
            Assert.Equal(Color.Yellow, deb.SelectionBackColor);
            deb.Select(start, 0);
            return deb.GetLineFromCharIndex(start);
        }

        public void Dispose()
        {
            Form.Dispose();
            Process.Start("kill", board.Id.ToString()).WaitForExit();
            board.WaitForExit();
        }
    }
}
