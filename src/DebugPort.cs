/*
 * Serial port wrapper built like CommPort, but every received chunk is shown in the console text
 * box and scrolled into view whatever consoleConnected holds. init always takes the port name and
 * speed from CommOptions and must run before open. RxData appends incoming text to buffer. send
 * and sendx clear the buffer before writing, and expect, sendx and wait poll it. Waits pump window
 * messages, so the UI and its BeginInvoke updates keep running while a caller blocks.
 */
using System;
using System.IO.Ports;
using System.Threading;
using System.Windows.Forms;

namespace PropellerDebug
{
    internal class DebugPort
    {
        private TextBox tbconsole;

        private SerialPort comport;

        private string buffer = "";

        private MyRegistry myreg;

        private CommOptions copts;

        private bool consoleConnected;

        public DebugPort()
        {
            myreg = new MyRegistry();
            copts = new CommOptions();
        }

        public void init(SerialPort port, TextBox tb)
        {
            comport = port;
            tbconsole = tb;
            // There is no fallback or options window here when no port is stored; whatever
            // CommOptions returns is applied directly.
            comport.ReadTimeout = 500;
            comport.WriteTimeout = 500;
            copts = new CommOptions();
            comport.PortName = copts.getCommPort();
            comport.BaudRate = copts.getSpeed();
            comport.Parity = Parity.None;
            comport.DataBits = 8;
            comport.StopBits = StopBits.One;
            comport.Handshake = Handshake.None;
        }

        public void open()
        {
            comport.Open();
        }

        public void close()
        {
            comport.Close();
        }

        public void setConsoleConnected(bool val)
        {
            consoleConnected = val;
        }

        public bool isConsoleConnected()
        {
            return consoleConnected;
        }

        public void InvokeRxUpdate(string text)
        {
            // Runs on the UI thread. It appends the text and moves the caret to the end so the
            // newest text stays visible.
            tbconsole.Text += text;
            tbconsole.SelectionStart = tbconsole.Text.Length;
            tbconsole.ScrollToCaret();
        }

        public void RxData(object sender, SerialDataReceivedEventArgs e)
        {
            string text = "";
            try
            {
                // Gives the rest of a reply time to arrive, then drains all pending bytes into one
                // chunk.
                Thread.Sleep(20);
                do
                {
                    text += comport.ReadExisting();
                }
                while (comport.BytesToRead != 0);
                // Each event's text is added to the reply and handed to the console by value.
                text = text.Replace("\r", "\r\n");
                buffer += text;
                tbconsole.BeginInvoke(new InvokeDelegate(InvokeRxUpdate), text);
                Application.DoEvents();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }
        }

        public bool rxReady()
        {
            return buffer.Length > 0;
        }

        public void flush()
        {
            buffer = "";
        }

        public string getBuffer()
        {
            return buffer;
        }

        public void send(string s)
        {
            buffer = "";
            if (comport.IsOpen)
            {
                comport.Write(s);
                // After writing, it sleeps 50 ms and pumps messages so early reply text can be
                // handled before the caller continues.
                Thread.Sleep(50);
                Application.DoEvents();
            }
        }

        public string expect(string s, int timeout)
        {
            // Checks before pausing, so text already in the buffer returns at once. timeout counts
            // 1 ms pauses, and zero or less returns null without any check.
            while (timeout-- > 0)
            {
                if (buffer.IndexOf(s) >= 0)
                {
                    return buffer;
                }
                pause(1);
            }
            return null;
        }

        /// <summary>
        /// Waits 30 ms after writing, then checks every 10 ms. The check runs before the decrement,
        /// so timeout 3 gives four checks, at about 30, 40, 50 and 60 ms after the write. Returns
        /// null if the port is closed or nothing matches.
        /// </summary>
        public string sendx(string snd, string exp, int timeout)
        {
            buffer = "";
            if (comport.IsOpen)
            {
                comport.Write(snd);
                pause(30);
                do
                {
                    if (buffer.IndexOf(exp) >= 0)
                    {
                        return buffer;
                    }
                    pause(10);
                }
                while (timeout-- > 0);
            }
            return null;
        }

        /// <summary>
        /// Pumps messages until the text appears in the buffer, with no time limit and no check of
        /// the port state.
        /// </summary>
        public string wait(string s)
        {
            while (true)
            {
                if (buffer != null && buffer.IndexOf(s) >= 0)
                {
                    break;
                }
                Application.DoEvents();
            }
            return buffer;
        }

        /// <summary>
        /// Same DTR pulse as in CommPort, except the error box also shows the stack trace.
        /// </summary>
        public void cycleDTR(int delay)
        {
            try
            {
                bool wasOpen = comport.IsOpen;
                if (!wasOpen)
                {
                    open();
                }
                comport.DtrEnable = true;
                pause(delay);
                comport.DtrEnable = false;
                if (!wasOpen)
                {
                    close();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("DTR cycle error " + ex.Message + " : " + ex.StackTrace);
            }
        }

        public void waitSend()
        {
            while (comport.BytesToWrite > 0)
            {
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Same whole-second splitting as CommPort.pause. For example, 1 ms is a single 1 ms sleep
        /// between two message pumps.
        /// </summary>
        public void pause(int msdelay)
        {
            int seconds = msdelay / 1000;
            try
            {
                Application.DoEvents();
                while (seconds-- > 0)
                {
                    Thread.Sleep(1000);
                    Application.DoEvents();
                    if (!comport.IsOpen)
                    {
                        break;
                    }
                }
                Thread.Sleep(msdelay % 1000);
                Application.DoEvents();
            }
            catch (Exception ex)
            {
                Console.WriteLine("Pause error " + ex.Message + " : " + ex.StackTrace);
            }
        }

        public delegate void InvokeDelegate(string text);
    }
}
