/*
 * Wraps a serial port for command and reply exchanges with a device, copying traffic into a
 * console text box when console output is switched on. init copies the port name and speed from
 * CommOptions into the SerialPort, and it must succeed before open is called. If no port is
 * stored, init opens the options window and returns false. RxData has the shape of a DataReceived
 * handler. It appends incoming text to a shared buffer, which send and sendx clear and which
 * expect, sendx and wait poll. Every wait goes through pause, which keeps pumping window messages
 * so the form stays responsive.
 */
using System;
using System.IO.Ports;
using System.Threading;
using System.Windows.Forms;

namespace PropellerDebug
{
    internal class CommPort
    {
        private TextBox tbconsole;

        private SerialPort comport;

        /// <summary>
        /// Text received since the last send, sendx or flush. RxData appends to it, and expect,
        /// sendx and wait search it.
        /// </summary>
        private string buffer = "";

        /// <summary>
        /// The last received chunk with each carriage return widened to CR LF for the text box, so
        /// "OK\r" becomes "OK\r\n".
        /// </summary>
        private string conbuffer;

        private MyRegistry myreg;

        private CommOptions copts;

        private bool consoleConnected;

        public bool abortrx;

        public CommPort()
        {
            myreg = new MyRegistry();
            copts = new CommOptions();
        }

        public bool init(SerialPort port, TextBox tb)
        {
            comport = port;
            tbconsole = tb;
            // With no stored port, the SerialPort gets default settings and a fresh options window
            // is shown on top for the user to pick one. The false result tells the caller not to
            // open yet.
            if (copts.getCommPort().Length == 0)
            {
                comport.PortName = "COM1";
                comport.BaudRate = 115200;
                comport.Parity = Parity.None;
                comport.DataBits = 8;
                comport.StopBits = StopBits.One;
                comport.Handshake = Handshake.None;
                copts = new CommOptions();
                copts.TopMost = true;
                copts.Show();
                return false;
            }
            comport.PortName = copts.getCommPort();
            comport.BaudRate = copts.getSpeed();
            comport.Parity = Parity.None;
            comport.DataBits = 8;
            comport.StopBits = StopBits.One;
            comport.Handshake = Handshake.None;
            // These timeouts and the 10000-byte receive buffer are set only on this path, not in
            // the fallback above.
            comport.ReadTimeout = 500;
            comport.WriteTimeout = 500;
            comport.ReadBufferSize = 10000;
            return true;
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
            // Runs on the text box's UI thread, queued there by RxData through BeginInvoke.
            tbconsole.Text += text;
        }

        public void RxData(object sender, SerialDataReceivedEventArgs e)
        {
            string text = "";
            try
            {
                // The short sleep lets more of a reply arrive so it is read as one chunk. The loop
                // then drains everything the driver still holds.
                Thread.Sleep(20);
                do
                {
                    text += comport.ReadExisting();
                }
                while (comport.BytesToRead > 0);
                // The buffer keeps the raw text without CR LF widening, so expect, sendx and wait
                // match the device's bytes exactly as sent.
                buffer += text;
                if (consoleConnected)
                {
                    conbuffer = text.Replace("\r", "\r\n");
                    tbconsole.BeginInvoke(new InvokeDelegate(InvokeRxUpdate), conbuffer);
                }
                Application.DoEvents();
            }
            catch (Exception ex)
            {
                // A read error is written to console output, and the text collected during this
                // event is dropped.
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
            // The buffer is cleared before writing, so any match found afterwards comes from this
            // command. If the port is closed, nothing is written or echoed.
            buffer = "";
            abortrx = false;
            if (comport.IsOpen)
            {
                comport.Write(s);
                if (consoleConnected)
                {
                    tbconsole.Text += s;
                }
            }
        }

        public string expect(string s, int timeout)
        {
            // timeout counts 1 ms pauses, so a timeout of 500 waits a little over half a second.
            // The method returns the whole buffer on a match, and null on timeout or when timeout
            // is zero.
            while (timeout-- > 0)
            {
                if (buffer.IndexOf(s) < 0)
                {
                    pause(1);
                    continue;
                }
                if (consoleConnected)
                {
                    tbconsole.SelectionStart = tbconsole.Text.Length;
                    tbconsole.ScrollToCaret();
                }
                return buffer;
            }
            return null;
        }

        /// <summary>
        /// Works like send followed by a 50 ms polling loop. The check runs before timeout is
        /// decremented, so timeout 4 allows five checks, about 250 ms. Returns null if the port is
        /// closed or no match appears.
        /// </summary>
        public string sendx(string snd, string exp, int timeout)
        {
            buffer = "";
            abortrx = false;
            if (comport.IsOpen)
            {
                comport.Write(snd);
                if (consoleConnected)
                {
                    tbconsole.Text += snd;
                }
                do
                {
                    pause(50);
                    if (buffer.IndexOf(exp) >= 0)
                    {
                        if (consoleConnected)
                        {
                            tbconsole.SelectionStart = tbconsole.Text.Length;
                            tbconsole.ScrollToCaret();
                        }
                        return buffer;
                    }
                }
                while (timeout-- > 0);
            }
            return null;
        }

        public void abort()
        {
            comport.Close();
        }

        /// <summary>
        /// Has no time limit. It returns on a match, or when the port is closed (for example by
        /// abort), in which case it returns whatever was buffered.
        /// </summary>
        public string wait(string s)
        {
            while (comport.IsOpen)
            {
                pause(1);
                if (buffer.IndexOf(s) >= 0)
                {
                    if (consoleConnected)
                    {
                        tbconsole.SelectionStart = tbconsole.Text.Length;
                        tbconsole.ScrollToCaret();
                    }
                    return buffer;
                }
                Application.DoEvents();
            }
            return buffer;
        }

        /// <summary>
        /// Raises DTR for delay ms and then drops it. A closed port is opened just for the pulse
        /// and closed again, so its open state is unchanged. Failures are reported in a message
        /// box.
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
                MessageBox.Show("DTR cycle error " + ex.Message);
            }
        }

        /// <summary>
        /// Spins while output bytes are still queued, pumping messages meanwhile.
        /// </summary>
        public void waitSend()
        {
            while (comport.BytesToWrite > 0)
            {
                Application.DoEvents();
            }
        }

        public void pause(int msdelay)
        {
            // Sleeps whole seconds first, checking after each one whether the port has closed so a
            // long wait can end early, then sleeps the remainder. For example, 2500 ms becomes two
            // 1 s sleeps and one 500 ms sleep. The remainder is still slept after an early break.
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
                Console.WriteLine("Pause error " + ex.Message);
            }
        }

        public delegate void InvokeDelegate(string text);
    }
}
