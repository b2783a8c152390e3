using System;
using System.IO.Ports;
using System.Runtime.CompilerServices;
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
            _ = tbconsole.Height / (int)tbconsole.Font.Size;
            tbconsole.Text += text;
            tbconsole.SelectionStart = tbconsole.Text.Length;
            tbconsole.ScrollToCaret();
        }

        public void RxData(object sender, SerialDataReceivedEventArgs e)
        {
            string text = "";
            try
            {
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
                Exception ex2 = ex;
                Console.WriteLine(ex2.ToString());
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
                Thread.Sleep(50);
                Application.DoEvents();
            }
        }

        public string expect(string s, int timeout)
        {
            checked
            {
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
        }

        public string sendx(string snd, string exp, int timeout)
        {
            checked
            {
                buffer = "";
                if (comport.IsOpen)
                {
                    comport.Write(snd);
                    pause(30);
                    int num;
                    do
                    {
                        if (buffer.IndexOf(exp) >= 0)
                        {
                            return buffer;
                        }
                        pause(10);
                        num = timeout;
                        timeout = num - 1;
                    }
                    while (num > 0);
                }
                return null;
            }
        }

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

        public void cycleDTR(int delay)
        {
            try
            {
                bool flag = comport.IsOpen;
                if (!flag)
                {
                    open();
                }
                comport.DtrEnable = true;
                pause(delay);
                comport.DtrEnable = false;
                if (!flag)
                {
                    close();
                }
            }
            catch (Exception ex)
            {
                Exception ex2 = ex;
                MessageBox.Show("DTR cycle error " + ex2.Message + " : " + ex2.StackTrace);
            }
        }

        public void waitSend()
        {
            while (comport.BytesToWrite > 0)
            {
                Application.DoEvents();
            }
        }

        public void pause(int msdelay)
        {
            checked
            {
                int num = msdelay / 1000;
                try
                {
                    Application.DoEvents();
                    while (num-- > 0)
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
                    Exception ex2 = ex;
                    Console.WriteLine("Pause error " + ex2.Message + " : " + ex2.StackTrace);
                }
            }
        }

        public delegate void InvokeDelegate(string text);
    }
}
