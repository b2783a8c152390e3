/*
 * Loads a Spin source file into a DebugEditor, runs the bstc tool through Builder, and drives a
 * board over one SerialPort through DebugPort using short text commands ("1", "n", "\n", "g", "R",
 * "t", "b", "d", "p"). Most debug actions follow the same path: open the port, send a command with
 * sendx and OkPrompt, close the port, and read the task and PC from the reply with getTask and
 * getPC. The PC is then mapped to a line of the ".list" file beside the source with getListLine,
 * and the result goes to deb.showSpinStep. Across calls the form keeps mFileName, taskentries and
 * taskHubAddrs (filled by getTaskEntries), and tasknum, the selected task button. openFile must
 * have created deb before any step command can update the view.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.IO;
using System.IO.Ports;
using System.Drawing;

namespace PropellerDebug {
    public partial class MainForm : Form {

        public delegate void InvokeDelegate();

        // form class variables
        private const string EndLine = "\n";
        /// <summary>
        /// Passed as the second argument of every sendx call in this form.
        /// </summary>
        private const string OkPrompt = "Ok";
        /// <summary>
        /// Prefix of every bstc argument string, for both the plain build and the debug download.
        /// </summary>
        private const string bstcOptStr = "-lm ";
        private String mFileName; // hold the filename
        private String homepath; // hold the home path
        private String progname; // hold the application name
        /// <summary>
        /// Hub address per task, taken from the task's entry line in the listing; 0 means not read
        /// yet. getListLine fills it and getTaskEntries clears it.
        /// </summary>
        private int[] taskHubAddrs = new int[8]; // program spin hub addresses
        private string rxinfo = ""; // hold newest rx data from the propeller stamp
        /// <summary>
        /// Lowercased entry label for each of the eight tasks; "" means unknown. getListLine
        /// rescans the listing while entry 0 is empty.
        /// </summary>
        private string[] taskentries = new string[] { "", "", "", "", "", "", "", "" };

        /// <summary>
        /// The one port shared with debugPort; each command handler opens it and closes it again,
        /// except the console key handler.
        /// </summary>
        private SerialPort comport;
        private DebugPort debugPort;
        private Builder builder;
        private MyRegistry myreg;
        private DebugEditor deb;
        /// <summary>
        /// tb, gutter and deb are replaced by openFile on every load, and the previous instance is
        /// disposed first.
        /// </summary>
        private TextBox tb;
        private Panel gutter;
        /// <summary>
        /// Only the switchTaskToolStripMenuItem_Click handler reads and writes this.
        /// </summary>
        private int cogTask;
        /// <summary>
        /// Index of the selected task button, used by continue and pause to recolour that button.
        /// getTaskEntries also uses it as its loop counter and leaves it at 0.
        /// </summary>
        private int tasknum;
       
        public MainForm() {
            InitializeComponent();

            // Intialize the main form
            progname = this.Text;

            // Set up local registry for the application
            myreg = new MyRegistry();

            // The serial DataReceived event goes to debugPort.RxData, and init then ties the port
            // and the console box to debugPort, so received text is handled there.
            builder = new Builder();
            debugPort = new DebugPort();
            comport = new SerialPort();
            comport.DataReceived +=
                new System.IO.Ports.SerialDataReceivedEventHandler(debugPort.RxData);
            debugPort.init(comport, textBoxConsole);

            // Open the last file used if one exists.
            mFileName = myreg.getString(MyRegistry.FileNameKey);
            // A file name saved in the registry by an earlier Open is loaded at start-up; an empty
            // value skips loading.
            if (mFileName.Length > 0) {
                openFile(mFileName);
            }

            // list out all environment variables
            IDictionary mydict = Environment.GetEnvironmentVariables();
            // Writes every environment variable as "key value" to the process console output. The
            // form itself shows none of them.
            foreach (DictionaryEntry entry in mydict) {
                Console.WriteLine(entry.Key + " " + entry.Value);
            }
        }

        // Get the PC value in a string like this
        // C.D.PC  Cog0: 0009D3C 0000  3C5 PC=005801F1 FILTER.TASK+0ff
        private int getPC(string s) {
            // Skips ".PC" and one separator, then reads hex up to the next space. For a reply
            // "T3.PC 01F ..." the value starts at index 6 and "01F" gives 31. A value that does
            // not parse yields 0. If no space follows, Substring throws before the try, so
            // callers' own catch blocks handle it.
            int index = s.LastIndexOf(".PC") + 4; // for PC index
            string hexstr = s.Substring(index, s.IndexOf(" ", index) - index);
            int pc = 0;
            try {
                pc = Convert.ToInt32(hexstr, 16);
            } catch (System.Exception) {
            }
            return pc;
        }
        private int getTask(string s) {
            // The task digit sits two characters before ".PC", right after a 'T'. For "T3.PC" the
            // index is 0, s[0] is 'T' and "3" gives 3. With no ".PC" the index is -3, so the
            // result is 0.
            int index = s.LastIndexOf(".PC") - 2; // for T tasknum index
            string hexstr ;
            if (index < 0) return 0;
            if (s[index] != 'T') return 0;
            index++;
            hexstr = s.Substring(index, 1);
            int task = 0;
            try {
                task = Convert.ToInt32(hexstr, 16);
            } catch (System.Exception) {
            }
            return task;
        }

        /// <summary>
        /// Appends the latest received text, then selects everything and scrolls to the caret so
        /// the end of the console stays in view.
        /// </summary>
        private void ConsoleUpdate() {
            textBoxConsole.Text += rxinfo;
            textBoxConsole.SelectAll();
            textBoxConsole.ScrollToCaret();
        }

        /// <summary>
        /// Stores the newest debugPort buffer in rxinfo. A PC is only parsed when both "PC" and
        /// "OK&gt;" appear after position 0, and an exception from that parse is only logged to the
        /// console.
        /// </summary>
        private void rxEvent(object sender, System.IO.Ports.SerialDataReceivedEventArgs e) {

            string data = debugPort.getBuffer();
            rxinfo = data;
            if (data != null && data.Length > 0 && data.IndexOf("PC") > 0 && data.IndexOf("OK>") > 0) {
                try {
                    Application.DoEvents();
                    getPC(data);
                } catch (Exception ex) {
                    Console.WriteLine(ex.Message + " : " + ex.StackTrace);
                }
            }
            return;
        }

        /// <summary>
        /// A missing or unreadable file shows a message box and leaves the current view untouched.
        /// Once the text is read, the editor area is rebuilt from scratch.
        /// </summary>
        private void openFile(String filename) {
            String contentsOfFile = "";

            // Open the file
            try {
                if (!File.Exists(filename)) {
                    MessageBox.Show("Can't find project file: " + filename, "Project Load Error");
                    return;
                }
                contentsOfFile = File.ReadAllText(filename);
            } catch (Exception e1) {
                MessageBox.Show(filename + " Load Error " + e1.Message + " : " + e1.StackTrace);
                return;
            }

            // Load the file into debug panel
            try {
                // Clearing dPanel removes the previous gutter and editor from view before they are
                // disposed and rebuilt below.
                if (dPanel.Controls.Count > 0) {
                    dPanel.Controls.Clear();
                }

                int top = 0;
                Font fdg = new Font("Courier New", 9.75F);
                // Set up a text box with line numbers
                if (gutter != null) gutter.Dispose();
                gutter = new Panel();
                gutter.Name = "gutter_" + filename;
                gutter.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
                gutter.Top = top;
                // The gutter is 7 font sizes wide: 9.75 * 7 = 68.25, truncated to 68 pixels. The
                // line-number box inside is then 68 - 1 - 17 = 50 wide.
                gutter.Size = new Size((int)(fdg.Size * 7), dPanel.Height);
                gutter.BorderStyle = BorderStyle.None;
                gutter.BringToFront();
                gutter.BackColor = this.BackColor;

                if (tb != null) tb.Dispose();
                tb = new TextBox();
                tb.TextAlign = HorizontalAlignment.Right;
                tb.Name = "glines_" + filename;
                tb.Anchor = AnchorStyles.Top | AnchorStyles.Bottom;
                tb.Multiline = true;
                tb.Top = top;
                tb.Left = 1;
                tb.Size = new Size(gutter.Width - tb.Left - 17, gutter.Height);
                tb.BorderStyle = BorderStyle.Fixed3D;
                tb.BringToFront();
                tb.BackColor = Color.White;
                tb.ReadOnly = true;
                // The line-number box is read-only and disabled, so it cannot take focus or input.
                tb.Enabled = false;
                tb.Font = fdg;
                gutter.Controls.Add(tb);

                // Set up a rich text editor object (RichTextBoxEx in DebugEditor class)
                // This object is important for debugging
                if (deb != null) deb.Dispose();
                deb = new DebugEditor(gutter, this);
                deb.Name = filename;
                deb.setFileName(filename);
                deb.AcceptsTab = true;
                deb.Anchor = AnchorStyles.Top | AnchorStyles.Bottom
                    | AnchorStyles.Left | AnchorStyles.Right;
                deb.BorderStyle = BorderStyle.None;
                deb.ShowSelectionMargin = true;
                deb.ScrollBars = RichTextBoxScrollBars.Both;
                deb.Top = top + 2;
                // The editor starts one pixel inside the gutter's right edge and fills the rest of
                // dPanel, less a small margin.
                deb.Left = gutter.Width - 1;
                deb.Size = new Size(dPanel.Width - deb.Left - 5, dPanel.Height - top - 6);
                deb.WordWrap = false;
                deb.Font = fdg;
                dPanel.Controls.Add(deb);
                dPanel.Controls.Add(gutter);

                // Load the file into dpanel and refresh view
                deb.setCode(contentsOfFile);
                deb.Refresh();
                deb.Font = fdg;
                deb.Refresh();
                Refresh();

            } catch (Exception e2) {
                MessageBox.Show(filename + " Load Error " + e2.Message + " : " + e2.StackTrace);
            }
            return;
        }

        // remove extended and undisplayable ASCII characters
        private string filterASCII(string s) {
            // Keeps only characters 1 to 127, so NUL and anything non-ASCII are dropped. For 1000
            // or more characters, DoEvents runs every len/1000 characters. For example, 5000
            // characters give interval 5 and calls at i = 4, 9, ... (1000 in all). Shorter strings
            // take the second loop, where interval is 0 and the modulo would divide by zero.
            string s1 = "";
            int c = 0x0;
            int len = s.Length;
            int interval = len / 1000;
            int ilast = interval - 1;
            if (interval > 0) {
                for (int i = 0; i < len; i++) {
                    c = s[i];
                    if (c > 0 && c < 128) {
                        s1 += (char)c;
                    }
                    if ((i % interval) == ilast) {
                        Application.DoEvents();
                    }
                }
            } else {
                for (int i = 0; i < len; i++) {
                    c = s[i];
                    if (c > 0 && c < 128) {
                        s1 += (char)c;
                    }
                }
            }

            return s1;
        }

        public bool toggleBreak(String s) {
            // s is a full source path. Its file name (after the last separator) is matched against
            // the first word of each list line, and its path without extension names the listing.
            // For example, "C:\p\demo.spin" gives "demo.spin" and "C:\p\demo.list".
            String shortname = s.Substring(s.LastIndexOf(Path.DirectorySeparatorChar) + 1);
            // With no '.' in s, LastIndexOf returns -1 and Substring throws outside the try below.
            String fn = s.Substring(0, s.LastIndexOf('.'));
            String[] lines;
            try {
                lines = File.ReadAllLines(fn + ".list");
            } catch (System.Exception) {
                // A missing or unreadable listing returns false without touching the port.
                return false;
            }
            String file = "";
            String addr = "";
            foreach (String line in lines) {
                // The first line for this file that holds "(", ") " and "| " decides the result;
                // later lines are never examined.
                if (line.IndexOf(" ") > 0) {
                    file = line.Substring(0, line.IndexOf(" "));
                    if (file == shortname) {
                        if (line.IndexOf("(") > 0 && line.IndexOf(") ") > 0
                            && line.IndexOf("| ") > 0) {
                            // The four characters after "(" are the address. For example, "(01F0)"
                            // gives "01F0", so "b01F0\n" is sent.
                            addr = line.Substring(line.IndexOf("(") + 1, 4);
                            char[] delim = { ' ' };
                            string[] parts = line.Split(delim, StringSplitOptions.RemoveEmptyEntries);
                            // A line of exactly four space-separated words returns false without
                            // sending anything.
                            if (parts.Length == 4) {
                                return false;
                            } else {
                                if (!comport.IsOpen) {
                                    comport.Open();
                                }
                                // The port is closed after the command even if it was already open
                                // before.
                                debugPort.sendx("b" + addr + "\n", OkPrompt, 1000);
                                comport.Close();
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }

        // Later implementation -set
        public bool setBreak(String s) {
            // Always returns false and changes nothing.
            return false;
        }

        // Later implementation -clr
        public bool clearBreak(String s) {
            // Always returns false and changes nothing.
            return false;
        }

        private void openToolStripMenuItem_Click(object sender, EventArgs e) {
            openFileDialog1.Filter = "Spin Files (*.spin) | *.spin";
            if (openFileDialog1.ShowDialog(this) != DialogResult.OK) {
                return;
            }
            // The chosen name is written to the registry whether or not openFile succeeded, so the
            // constructor retries it at the next start.
            this.mFileName = openFileDialog1.FileName;
            openFile(this.mFileName);
            myreg.setString(MyRegistry.FileNameKey, mFileName);
        }
        private void exitToolStripMenuItem_Click(object sender, EventArgs e) {
            Close();
        }
        private void portToolStripMenuItem_Click(object sender, EventArgs e) {
            CommOptions cm = new CommOptions();
            // Shown without waiting, so this handler returns at once.
            cm.Show();
        }

        private void switchTaskToolStripMenuItem_Click(object sender, EventArgs e) {
            if (!comport.IsOpen) {
                // Opens through debugPort rather than comport.Open as the other handlers do.
                debugPort.open();
            }
            // Taking the count modulo 8 cycles through tasks 0 to 7. For example, from 7 the next
            // task is 0.
            int tasknum = (cogTask + 1) % 8;
            string lastreply = debugPort.sendx("t" + tasknum + EndLine, OkPrompt, 1000);
            // Accepted only if the reply names the new task, e.g. "T3." when asking for task 3.
            // Any other non-empty reply falls back to task 0 and sends "t0". An empty reply leaves
            // cogTask unchanged.
            if (lastreply.IndexOf("T"+tasknum+".") >= 0) {
                cogTask = tasknum;
                sbCogTask.Text = cogTask.ToString();
            } else if (lastreply.Length > 0) {
                cogTask = 0;
                debugPort.sendx("t0\n", OkPrompt, 1000);
                sbCogTask.Text = cogTask.ToString();
            }
            comport.Close();
        }

        private void buildToolStripMenuItem_Click(object sender, EventArgs e) {
            // Splits mFileName into its directory (with trailing separator) and bare file name.
            // For example, "C:\p\demo.spin" gives "C:\p\" and "demo.spin", so bstc gets "-lm
            // demo.spin" in that directory. The Options text box is not used here.
            String spinFileDirectory = mFileName.Substring(0, mFileName.LastIndexOf(Path.DirectorySeparatorChar) + 1);
            string shortname = mFileName.Substring(spinFileDirectory.Length);
            builder.runProgram(spinFileDirectory, "bstc", 
                bstcOptStr + shortname, "", textBoxStatus, progressBar);
        }

        private void MainForm_Resize(object sender, EventArgs e) {
            // Gives the task label whatever width is left. For example, 800 - 100 - 56 - 40 leaves
            // 604. Paint repeats this so the width is right even without a resize.
            sbCogTask.Width = this.Width - progressBar.Width -
                sbCogTaskLabelName.Width - 40;
        }
        private void MainForm_Paint(object sender, PaintEventArgs e) {
            sbCogTask.Width = this.Width - progressBar.Width -
                sbCogTaskLabelName.Width - 40;
        }

        // returns "" if cannot get a response
        public string getCogValue(string addr) {
            // Sends "d<addr> 1\n" and keeps the first word after ": " on the second non-empty
            // reply line. For example, "  01F: 12345678 ..." gives "12345678". A reply of one line
            // or less is returned unchanged, not as "".
            string s1 = "";
            string[] lines;
            if (addr == null) return s1;
            if (!comport.IsOpen) {
                comport.Open();
            }
            s1 = debugPort.sendx("d" + addr + " 1\n", OkPrompt, 1000);
            comport.Close();

            char[] delim2 = { '\r', '\n' };
            lines = s1.Split(delim2, StringSplitOptions.RemoveEmptyEntries);
            if (lines.Length > 1) {
                s1 = lines[1];
                // remove realtime updated address at start of line
                s1 = s1.Trim();
                if (s1.Contains(": ")) {
                    s1 = s1.Substring(s1.IndexOf(": ") + 2);
                }
                if (s1.Contains(" ")) {
                    s1 = s1.Substring(0, s1.IndexOf(' '));
                }
            }
            return s1;
        }
        /// <summary>
        /// Sends "p&lt;addr&gt;\n" and returns the third space-separated word of the second reply
        /// line. For the sample in the comment below that is "0". A line with fewer than three
        /// words throws IndexOutOfRange, which this method does not catch.
        /// </summary>
        public string getRegValue(string addr) {
            string s1 = "";
            string[] lines;
            if (addr == null) return s1;
            if (!comport.IsOpen) {
                comport.Open();
            }
            s1 = debugPort.sendx("p" + addr + "\n", OkPrompt, 1000);
            comport.Close();

            char[] delim2 = { '\r', '\n' };
            lines = s1.Split(delim2, StringSplitOptions.RemoveEmptyEntries);
            if (lines.Length > 1) {
                s1 = lines[1];
                char[] delim = { ' ' };
                string[] parts = s1.Split(delim, StringSplitOptions.RemoveEmptyEntries);
                // "DBGR:0100 00000000  0 $0100" but could have % instead of # and [C] else
                s1 = parts[2].Trim();
                if (s1.Contains(" ")) {
                    s1 = s1.Substring(0, s1.IndexOf(' '));
                }
            }
            return s1;
        }

        // task is the task
        // pc is the pc value to lookup
        // reset is a reset flag and when set ignores the pc value
        private string getListLine(int task, int pc, int reset) {
            // The listing name is cut at the first '.', so "demo.spin" reads "demo.list"
            // (toggleBreak cuts at the last '.'). A missing listing returns "".
            String spinFileDirectory = mFileName.Substring(0, mFileName.LastIndexOf(Path.DirectorySeparatorChar) + 1);
            string shortname = mFileName.Substring(spinFileDirectory.Length);
            shortname = shortname.Substring(0, shortname.IndexOf('.'));
            string currentline = "";
            string[] lines;
            string[] parts;
            string pcstr;

            try {
                lines = File.ReadAllLines(spinFileDirectory + shortname + ".list");
            } catch (System.Exception) {
                return "";
            }
            
            // find task entry addresses into pasm code
            if (taskentries[0].Length == 0) {
                // Task entries are loaded lazily the first time a lookup finds them empty.
                getTaskEntries(lines);
            }

            for (int i = 0; i < lines.Length; i++) {
                // now find the pasm line where this pc is
                currentline = lines[i].ToLower();
                // for fast version look in table of task entries for this line
                // for slow but straightforward look everywhere for this line
                if ((taskentries[task].Length > 0) && (currentline.IndexOf("| " + taskentries[task]) >= 0)) {
                    parts = currentline.Split(new char[] { '(' });
                    parts = parts[0].Split(new char[] { ' ' });
                    if (taskHubAddrs[task] == 0) {
                        // The second space-separated token before "(" is read as a decimal hub
                        // address. It is stored only once per task, until getTaskEntries clears
                        // it.
                        taskHubAddrs[task] = Convert.ToInt32(parts[1],10);
                    }
                    parts = lines[i].Split(new char[] { '|' });
                    currentline = parts[0];
                    // With reset set, the task's entry line itself is returned, cut at '|' and in
                    // its original case.
                    if (reset != 0)
                        break;
                    //
                    // skip to matching pc
                    //
                    pcstr = String.Format("({0:X4})", pc);
                    while (currentline.IndexOf(pcstr) < 0) {
                        currentline = lines[++i];
                    }
                    break;
                }
            }

            return currentline;
        }

        // gather up the entry names of each task from the listing
        // unknown task entry names are set to a zero length string: "" 
        private void getTaskEntries(string[] list) {
            // Scans a list file for the entry name of each task into an array
            String linestr = "";
            // For each task t, scans the whole listing for ".taskstart" lines with "(" and takes
            // the text between the first '@' and the next ',', trimmed. The first name not already
            // given to a lower task is assigned, so task t gets the (t+1)th distinct name in file
            // order. For example, "@main," and then "@uart," give task 0 "main" and task 1 "uart".
            // A name part without ',' makes Substring throw.
            String entryname = "";
            int prior_entry_match = 0;
            // The names and hub addresses of an earlier listing are dropped.
            taskentries = new string[] { "", "", "", "", "", "", "", "" };
            taskHubAddrs = new int[8];
            for (tasknum = 0; tasknum < 8; tasknum++) {
                for (int i = 0; i < list.Length; i++) {
                    linestr = list[i].ToLower();
                    if (linestr.IndexOf(".taskstart") >= 0 &&
                        linestr.IndexOf("(") >= 0)
                    {
                        string[] names = linestr.Split(new char[] { '@' });
                        if (names.Length > 1) {
                            entryname = names[1].Substring(0, names[1].IndexOf(','));
                            entryname = entryname.Trim();
                            for (prior_entry_match=0; prior_entry_match < tasknum; prior_entry_match++) {
                                if (entryname == taskentries[prior_entry_match]) break;
                            }
                            if (prior_entry_match >= tasknum) {
                                taskentries[tasknum] = entryname;
                                // Names come from the lowercased line, so the buttons show them in
                                // lowercase.
                                switch (tasknum) {
                                    case 0:
                                        toolStripButtonTask0.Text = entryname;
                                        break;
                                    case 1:
                                        toolStripButtonTask1.Text = entryname;
                                        break;
                                    case 2:
                                        toolStripButtonTask2.Text = entryname;
                                        break;
                                    case 3:
                                        toolStripButtonTask3.Text = entryname;
                                        break;
                                    case 4:
                                        toolStripButtonTask4.Text = entryname;
                                        break;
                                    case 5:
                                        toolStripButtonTask5.Text = entryname;
                                        break;
                                    case 6:
                                        toolStripButtonTask6.Text = entryname;
                                        break;
                                    case 7:
                                        toolStripButtonTask7.Text = entryname;
                                        break;
                                }
                                break;
                            }
                        }
                    }
                }
                // The scan stops at the first task with no new name, leaving every later entry "".
                if (taskentries[tasknum].Length == 0) break;
            }
            // This also resets the selected task used by continue and pause to 0.
            tasknum = 0;
        }
        public void setCarry(int val) {
            // Shows the value in decimal, e.g. "Carry 1".
            sbCarry.Text = "Carry " + val.ToString();
        }
        public void setZero(int val) {
            sbZero.Text = "Zero " + val.ToString();
        }
        private void debugToolStripMenuItem1_Click(object sender, EventArgs e) {
            // Debug (F5): rebuilds and downloads, then shows where the chosen task is stopped.
            String spinFileDirectory = mFileName.Substring(0, mFileName.LastIndexOf(Path.DirectorySeparatorChar) + 1);
            string shortname = mFileName.Substring(spinFileDirectory.Length);
            String s = "";
            int task = 0;
            int pc = 0;

            // The port is closed before bstc runs, and its name is passed to bstc after "-d". For
            // example, with "-p0 -f" and port COM1, the arguments are "-lm -p0 -f -d COM1
            // demo.spin".
            if (comport.IsOpen) {
                comport.Close();
            }

            debugPort.init(comport, textBoxConsole);
            builder.runProgram(spinFileDirectory, "bstc",
                bstcOptStr + this.toolStripBuildToolOptions.Text 
                + " -d " + comport.PortName + " " + shortname, "", 
                textBoxStatus, progressBar);

            try {
                // Any file, port or parse failure below leaves the view as it was and is shown in
                // the Status tab.
                string listfn = shortname.Substring(0, shortname.IndexOf('.'));
                String[] srcLines = File.ReadAllLines(spinFileDirectory + shortname);
                String[] list = File.ReadAllLines(spinFileDirectory + listfn + ".list");
                if (!comport.IsOpen) {
                    comport.Open();
                }
                // check current task and pc to show where the program is at
                s = debugPort.sendx("1", OkPrompt, 1000);
                task = getTask(s);
                pc = getPC(s);

                // That "1" put the propeller processor in debug mode
                comport.Close();

                // get the array of entrypoints
                getTaskEntries(list);

                // This first call, with reset set, stores taskHubAddrs[task] from the entry line;
                // deb.reset needs it on the next line. The same entry line is looked up again for
                // showSpinStep.
                getListLine(task, pc, 1);
                deb.reset(list, taskHubAddrs[task]);

                // Start in debug mode tracing out the source
                deb.showSpinStep(s, getListLine(task, pc, 1), srcLines);
            } catch (Exception ex) {
                textBoxStatus.Text += "\r\n" + ex.Message + "\r\n";
            }
            return;
        }

        private void stepOverToolStripMenuItem_Click(object sender, EventArgs e) {
            // Step over sends "n" and shows the matching list line. Any failure, including a
            // missing file or a PC not found in the listing, is silently ignored.
            String spinFileDirectory = mFileName.Substring(0, mFileName.LastIndexOf(Path.DirectorySeparatorChar) + 1);
            string shortname = mFileName.Substring(spinFileDirectory.Length);
            String s = "";
            int task = 0;
            int pc = 0;

            try {
                String[] srsLines = File.ReadAllLines(spinFileDirectory + shortname);

                if (!comport.IsOpen) {
                    comport.Open();
                }
                s = debugPort.sendx("n", OkPrompt, 1000);
                task = getTask(s);
                pc = getPC(s);
                comport.Close();

                // The source is read again on every step, so edits saved on disk are used.
                deb.showSpinStep(s, getListLine(task, pc, 0), srsLines);

            } catch (Exception) { }
            return;
        }

        private void stepInToolStripMenuItem_Click(object sender, EventArgs e) {
            // Step in sends a bare newline and then follows the same path as step over.
            String spinFileDirectory = mFileName.Substring(0, mFileName.LastIndexOf(Path.DirectorySeparatorChar) + 1);
            string shortname = mFileName.Substring(spinFileDirectory.Length);
            String s = "";
            int task = 0;
            int pc = 0;

            try {
                String[] srsLines = File.ReadAllLines(spinFileDirectory + shortname);
                if (!comport.IsOpen) {
                    comport.Open();
                }
                s = debugPort.sendx("\n", OkPrompt, 1000);
                task = getTask(s);
                pc = getPC(s);
                comport.Close();

                deb.showSpinStep(s, getListLine(task, pc, 0), srsLines);

            } catch (Exception) { }
            return;
        }

        private void continueToolStripMenuItem_Click(object sender, EventArgs e) {
            // Sends "1" and then "g" without waiting for a prompt, and colours the selected task's
            // button green, matching the tooltip on the task label.
            try {
                if (!comport.IsOpen) {
                    comport.Open();
                }
                string s = debugPort.sendx("1", OkPrompt, 1000);
                int task = getTask(s);
                int pc = getPC(s);
               
                debugPort.send("g");
                comport.Close();
                // tasknum, not the task parsed from the reply, picks the button.
                switch (tasknum) {
                    case 0:
                        toolStripButtonTask0.ForeColor = Color.LimeGreen;
                        break;
                    case 1:
                        toolStripButtonTask1.ForeColor = Color.LimeGreen;
                        break;
                    case 2:
                        toolStripButtonTask2.ForeColor = Color.LimeGreen;
                        break;
                    case 3:
                        toolStripButtonTask3.ForeColor = Color.LimeGreen;
                        break;
                    case 4:
                        toolStripButtonTask4.ForeColor = Color.LimeGreen;
                        break;
                    case 5:
                        toolStripButtonTask5.ForeColor = Color.LimeGreen;
                        break;
                    case 6:
                        toolStripButtonTask6.ForeColor = Color.LimeGreen;
                        break;
                    case 7:
                        toolStripButtonTask7.ForeColor = Color.LimeGreen;
                        break;
                }
            } catch (Exception) { }
        }

        private void resetCOGToolStripMenuItem_Click(object sender, EventArgs e) {
            // Sends "R" and shows the location from the reply. Failures are ignored.
            String spinFileDirectory = mFileName.Substring(0, mFileName.LastIndexOf(Path.DirectorySeparatorChar) + 1);
            string shortname = mFileName.Substring(spinFileDirectory.Length);
            String s = "";
            int task = 0;
            int pc = 0;

            try {
                String[] srsLines = File.ReadAllLines(spinFileDirectory + shortname);

                if (!comport.IsOpen) {
                    comport.Open();
                }
                s = debugPort.sendx("R", OkPrompt, 1000);
                task = getTask(s);
                pc = getPC(s);
                comport.Close();

                deb.showSpinStep(s, getListLine(task, pc, 0), srsLines);


            } catch (Exception) { }
            return;
        }

        /// <summary>
        /// Pause sends "1", shows the reported location and turns the selected task's button back
        /// to black.
        /// </summary>
        private void pauseToolStripMenuItem_Click(object sender, EventArgs e) {
            String spinFileDirectory = mFileName.Substring(0, mFileName.LastIndexOf(Path.DirectorySeparatorChar) + 1);
            string shortname = mFileName.Substring(spinFileDirectory.Length);
            String s = "";
            int task = 0;
            int pc = 0;

            try {
                String[] srsLines = File.ReadAllLines(spinFileDirectory + shortname);
                if (!comport.IsOpen) {
                    comport.Open();
                }
                s = debugPort.sendx("1", OkPrompt, 1000);
                comport.Close();
                task = getTask(s);
                pc = getPC(s);

                deb.showSpinStep(s, getListLine(task, pc, 0), srsLines);

                switch (tasknum) {
                    case 0:
                        toolStripButtonTask0.ForeColor = Color.Black;
                        break;
                    case 1:
                        toolStripButtonTask1.ForeColor = Color.Black;
                        break;
                    case 2:
                        toolStripButtonTask2.ForeColor = Color.Black;
                        break;
                    case 3:
                        toolStripButtonTask3.ForeColor = Color.Black;
                        break;
                    case 4:
                        toolStripButtonTask4.ForeColor = Color.Black;
                        break;
                    case 5:
                        toolStripButtonTask5.ForeColor = Color.Black;
                        break;
                    case 6:
                        toolStripButtonTask6.ForeColor = Color.Black;
                        break;
                    case 7:
                        toolStripButtonTask7.ForeColor = Color.Black;
                        break;
                }

            } catch (Exception) { }
            return;
        }

        private void clearTaskButtons() {
            // Unchecks every task button so switchTask can check exactly one.
            toolStripButtonTask0.Checked = false;
            toolStripButtonTask1.Checked = false;
            toolStripButtonTask2.Checked = false;
            toolStripButtonTask3.Checked = false;
            toolStripButtonTask4.Checked = false;
            toolStripButtonTask5.Checked = false;
            toolStripButtonTask6.Checked = false;
            toolStripButtonTask7.Checked = false;
        }
        /// <summary>
        /// Sends "t&lt;t&gt;\n", shows the reported location and, if the reply has ": " past
        /// position 0, renames the clicked button. For example, "xx: uart\r\n..." gives "uart".
        /// </summary>
        private void switchTask(ToolStripButton sender, int t) {
            String spinFileDirectory = mFileName.Substring(0, mFileName.LastIndexOf(Path.DirectorySeparatorChar) + 1);
            string shortname = mFileName.Substring(spinFileDirectory.Length);
            String s = "";
            int task = 0;
            int pc = 0;

            try {
                String[] srsLines = File.ReadAllLines(spinFileDirectory + shortname);

                if (!comport.IsOpen) {
                    comport.Open();
                }
                s = debugPort.sendx("t"+t + EndLine, OkPrompt, 1000);
                comport.Close();
                task = getTask(s);
                pc = getPC(s);

                deb.showSpinStep(s, getListLine(task, pc, 0), srsLines);

                if (s.IndexOf(": ") > 0) {
                    s = s.Substring(s.IndexOf(": ") + 2);
                    // Cut at the first CR and then at the first LF, so only one line remains.
                    if (s.IndexOf("\r") > 0) {
                        s = s.Substring(0, s.IndexOf("\r"));
                    }
                    if (s.IndexOf("\n") > 0) {
                        s = s.Substring(0, s.IndexOf("\n"));
                    }
                    sender.Text = s;
                }

            } catch (Exception) { }
            // These steps are outside the try, so even after a failed command the clicked button
            // is checked and becomes the selected task.
            clearTaskButtons();
            sender.Checked = true;
            tasknum = t;
            sbCogTask.Text = tasknum.ToString();
            return;
            
        }

        private void toolStripButtonTask0_Click(object sender, EventArgs e) {
            // Each task button passes itself and its fixed index 0 to 7.
            switchTask((ToolStripButton)sender,  0);
        }

        private void toolStripButtonTask1_Click(object sender, EventArgs e) {
            switchTask((ToolStripButton)sender, 1);
        }

        private void toolStripButtonTask2_Click(object sender, EventArgs e) {
            switchTask((ToolStripButton)sender, 2);
        }

        private void toolStripButtonTask3_Click(object sender, EventArgs e) {
            switchTask((ToolStripButton)sender, 3);
        }

        private void toolStripButtonTask4_Click(object sender, EventArgs e) {
            switchTask((ToolStripButton)sender, 4);
        }

        private void toolStripButtonTask5_Click(object sender, EventArgs e) {
            switchTask((ToolStripButton)sender, 5);
        }

        private void toolStripButtonTask6_Click(object sender, EventArgs e) {
            switchTask((ToolStripButton)sender, 6);
        }

        private void toolStripButtonTask7_Click(object sender, EventArgs e) {
            switchTask((ToolStripButton)sender, 7);
        }
        public void setCogListItem(int addr, string name, int data) {
            // A row holds the name, the address as 3 hex digits and the data as 8. For example, 31
            // and 255 give "01F" and "000000FF".
            string[] row = {
                name,
                String.Format("{0:X3}",addr),
                String.Format("{0:X8}", data)
            };
            ListViewItem listViewItem = new ListViewItem(row);
        }
        public void showCogList(string[] names, int[] data) {
            // The loop index is used as the address, and names must have at least as many entries
            // as data.
            for (int i = 0; i < data.Length; i++) {
                setCogListItem(i, names[i], data[i]);
            }
        }
        public void addVariableListItem(int addr, string name, int data) {
            // Only formats the values; nothing else is done with them.
            String addrstr = String.Format("{0:X3}", addr);
            String datastr = String.Format("{0:X8}", data);
        }
        public void delVariableListItem(int addr, string name, int data) {
            // Only formats the values; nothing else is done with them.
            String addrstr = String.Format("{0:X3}", addr);
            String datastr = String.Format("{0:X8}", data);
        }

        #region empty_controls
        private void listViewCog_ColumnClick(object sender, ColumnClickEventArgs e) {

        }

        #endregion

        private void textBoxConsole_KeyPress(object sender, KeyPressEventArgs e) {
            // Each key press opens the port if needed and sends that one character. The port stays
            // open, so the board's replies keep showing.
            if (!comport.IsOpen) {
                comport.Open();
            }
            // The key is not marked handled, so the character also appears in the console box.
            debugPort.send(e.KeyChar.ToString());
        }

        private void userHelpToolStripMenuItem_Click(object sender, EventArgs e) {
            // A new help window opens on each click, without waiting.
            HelpForm hf = new HelpForm();
            hf.Show();
        }
    }
}
