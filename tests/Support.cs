using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PropellerDebug.Tests
{
    /// <summary>
    /// What the tests share: the form's private parts by name, a copy of Demo.spin in a folder whose
    /// name holds a dot, and the message pump.
    /// </summary>
    static class Support
    {
        public static readonly string Root = Path.GetFullPath(Path.Combine(
            AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", ".."));

        /// <summary>The stand-ins of stubs/ come in as stubs/start brings them: bstc first on PATH,
        /// DataReceived raised by SerialEvents (tests/run preloads the ptyserial shim).</summary>
        static Support()
        {
            Environment.SetEnvironmentVariable("PATH", Path.Combine(Root, "stubs") + Path.PathSeparator
                + Environment.GetEnvironmentVariable("PATH"));
            SerialEvents.Start();
            // The pointer goes to a corner that no window covers: under it, a window takes mouse
            // moves, and a hover over a variable sends its own command to the board.
            Cursor.Position = Point.Empty;
        }

        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        public static void Click(object owner, string name)
        {
            Field<ToolStripItem>(owner, name).PerformClick();
        }

        public static object Call(object owner, string name, params object[] args)
        {
            return owner.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(owner, args);
        }

        /// <summary>Copies Demo.spin into a new folder named like "my.projects".</summary>
        public static string DemoCopy()
        {
            string dir = Path.Combine(Path.GetTempPath(), "pasm." + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string spin = Path.Combine(dir, "Demo.spin");
            File.Copy(Path.Combine(Root, "tests", "data", "Demo.spin"), spin);
            return spin;
        }

        /// <summary>A main window opened on a copy of Demo.spin, as the start opens the last file.</summary>
        public static MainForm OpenDemo(out string spin)
        {
            spin = DemoCopy();
            new MyRegistry().setString(MyRegistry.FileNameKey, spin);
            MainForm form = new MainForm();
            form.Show();
            Pump();
            return form;
        }

        public static void Pump()
        {
            for (int i = 0; i < 10; i++) {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }
    }
}
