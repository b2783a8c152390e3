/*
 * Shows a source listing in a rich text box beside a gutter panel that it paints with line
 * numbers, breakpoint dots and a current-step arrow. It also parses listing text and debugger step
 * responses into a 512-entry cog memory image and a name-to-address table. reset scans a listing
 * block to collect labels and long values and hands them to MainForm. showSpinStep takes one step
 * response: it updates variables and C/Z flags, highlights the stepped line in yellow, scrolls and
 * redraws the gutter. Hover tooltips look up the word under the pointer in that table and ask
 * MainForm for its current register or cog value. Most view events simply redraw the gutter.
 */
using System;
using System.Collections;
using System.IO;
using System.Diagnostics;
using System.Threading;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;


namespace PropellerDebug
{
    /// <summary>
    /// Breakpoints, step position and variable tables live in this control's fields. MainForm
    /// supplies register and cog values and is told about breakpoint toggles and the cog listing.
    /// </summary>
    class DebugEditor : RichTextBox
    {
        /// <summary>
        /// drawGutter sets this panel's height to the editor's and sets the editor's Left to the
        /// panel's width.
        /// </summary>
        Panel gutter;
        /// <summary>
        /// The gutter panel's first child; drawGutter rewrites its text with one line number per
        /// visible row.
        /// </summary>
        TextBox tbLines;

        /// <summary>
        /// Red fills breakpoint dots and green draws the step arrow in drawGutter.
        /// </summary>
        Brush brkbrush;
        Brush lnbrush;
        Brush pcbrush;
        /// <summary>
        /// Keys and values are the same boxed int, a zero-based line number; getBreakpoints returns
        /// the values.
        /// </summary>
        Hashtable brk;

        private ToolTip toolTip;

        private MainForm main;
        /// <summary>
        /// Passed to drawGutter as a pixel y by every view-change handler; setCode resets it to 0.
        /// </summary>
        private int codeStart;
        /// <summary>
        /// Zero-based line against which drawGutter paints the green arrow; showSpinStep sets it to
        /// the stepped line minus one.
        /// </summary>
        private int pc;
        /// <summary>
        /// One long per cog address, indexed by the address parsed from hex; showCogList fills
        /// indexes 496 to 511 from the special registers.
        /// </summary>
        private int[] vardata = new int[512];
        /// <summary>
        /// Parallel to vardata: reset stores a label name at the same slot index as its value.
        /// </summary>
        private string[] varnames = new string[512];
        private string filename;

        /// <summary>
        /// Maps the sixteen special register names to hex addresses 1f0 to 1ff; it is filled once
        /// in the constructor and only read afterwards.
        /// </summary>
        private Hashtable regs;
        /// <summary>
        /// Maps names to hex address strings. Entries come from register names, listing labels and
        /// operand names seen in step responses, and hover lookups read them.
        /// </summary>
        private Hashtable varhash;
        private Hashtable labhash;
        /// <summary>
        /// Holds the upper-cased words of notlabels as keys; getPasmListLabel rejects any first
        /// word found here.
        /// </summary>
        private Hashtable notlabhash;

        /// <summary>
        /// Last pointer position in client coordinates, set by mouseMove and read by
        /// mouseViewHover.
        /// </summary>
        private int mx;
        private int my;

        /// <summary>
        /// Instruction and data-directive words that can start a listing line without being a
        /// label.
        /// </summary>
        private string[] notlabels = {
"wrbyte", "rdbyte", "wrword" , "rdword", "wrlong", "rdlong", 
"clkset", "cogid" , "coginit", "cogstop", "locknew", "lockret", "lockset", "lockclr", 
"mul", "muls", "enc", "ones", "ror", "rol", "shr", "shl", "rcr", "rcl", "sar", "rev", "min", "mins", "max", "maxs",
"movs", "movd" , "movi" ,
"jmp" , "jmpret" , "call" ,
"test", "and" , "andn" , "or"  , "xor" , "muxc" , "muxnc", "muxz", "muxnz" , 
"add" , "cmp" , "sub" , "addabs" , "subabs" , "sumc" , "sumnc", "sumz", "sumnz", 
"mov" , "neg" , "abs" , "absneg", "negc" , "negnc" , "negz", "negnz",
"cmps", "cmpsx" , "adds", "addx" , "addsx" , "subs", "subx" , "subsx", "cmpsub",
"djnz", "tjnz" , "tjz" ,
"waitpeq" , "waitpne" , "waitcnt", "waitvid", 
"byte" , "word" , "long"
        };

        /// <summary>
        /// Paired with spinColors by index, so both arrays must keep the same length and order.
        /// </summary>
        private string[] spinSections = { "CON", "DAT", "VAR", "OBJ", "PUB", "PRI" };
        private Color[] spinColors = {     Color.Yellow, Color.LimeGreen, Color.Salmon, Color.Pink, Color.Blue, Color.Green };

        /// <summary>
        /// -1 means no line is highlighted; otherwise showSpinStep clears the yellow from this line
        /// before highlighting the next one.
        /// </summary>
        private int laststepline = -1;

        /// <summary>
        /// File name from the previous step; a different name resets laststepline so the old line
        /// index is not cleared in the new text.
        /// </summary>
        private string oldfile = "";

        /// <summary>
        /// Word last shown in a tooltip; hovering the same word again returns before showing it a
        /// second time.
        /// </summary>
        private string lastHover = "";

        /// <summary>
        /// gp must already hold a TextBox as its first control. The register seeds here are the
        /// same ones reset puts back into varhash.
        /// </summary>
        public DebugEditor(Panel gp, MainForm mn)
        {
            brk = new Hashtable();
            main = mn;
            varhash = new Hashtable();
            regs = new Hashtable();
            regs.Add("PAR", "1f0");
            regs.Add("CNT", "1f1");
            regs.Add("INA", "1f2");
            regs.Add("INB", "1f3");
            regs.Add("OUTA", "1f4");
            regs.Add("OUTB", "1f5");
            regs.Add("DIRA", "1f6");
            regs.Add("DIRB", "1f7");
            regs.Add("CTRA", "1f8");
            regs.Add("CTRB", "1f9");
            regs.Add("FRQA", "1fa");
            regs.Add("FRQB", "1fb");
            regs.Add("PHSA", "1fc");
            regs.Add("PHSB", "1fd");
            regs.Add("VCFG", "1fe");
            regs.Add("VSCL", "1ff");
            varhash.Add("PAR", "1f0");
            varhash.Add("CNT", "1f1");
            varhash.Add("INA", "1f2");
            varhash.Add("INB", "1f3");
            varhash.Add("OUTA", "1f4");
            varhash.Add("OUTB", "1f5");
            varhash.Add("DIRA", "1f6");
            varhash.Add("DIRB", "1f7");
            varhash.Add("CTRA", "1f8");
            varhash.Add("CTRB", "1f9");
            varhash.Add("FRQA", "1fa");
            varhash.Add("FRQB", "1fb");
            varhash.Add("PHSA", "1fc");
            varhash.Add("PHSB", "1fd");
            varhash.Add("VCFG", "1fe");
            varhash.Add("VSCL", "1ff");

            labhash = new Hashtable();
            notlabhash = new Hashtable();
            // Hashtable.Add throws on a duplicate key, so the words must stay distinct once
            // upper-cased.
            foreach(string s in notlabels) {
              notlabhash.Add(s.ToUpper(),"");
            }

            toolTip = new ToolTip();

            gutter = gp;
            // The cast throws InvalidCastException if the panel's first control is not a TextBox.
            tbLines = (TextBox) gp.Controls[0];

            brkbrush = new SolidBrush(Color.Red);
            pcbrush = new SolidBrush(Color.Green);
            lnbrush = new SolidBrush(Color.Black);
            gutter.MouseClick += new MouseEventHandler(gutter_MouseClick);

            // Each of these view events redraws the gutter from codeStart so numbers and markers
            // follow scrolling, resizing and typing.
            GotFocus += new System.EventHandler(eventViewChange);
            Validated += new System.EventHandler(eventViewChange);
            Resize +=    new System.EventHandler(eventViewChange);
            VScroll +=   new System.EventHandler(eventViewChange);
  
            KeyPress += new KeyPressEventHandler(keyPressViewChange);
            KeyDown  += new KeyEventHandler(keyDownViewChange);
            MouseDown += new MouseEventHandler(mouseViewChange);
            MouseUp +=   new MouseEventHandler(mouseViewChange); 
            // MouseMove drives the tooltip as soon as the pointer moves, in addition to the slower
            // MouseHover event.
            MouseMove += new MouseEventHandler(mouseMove); 
            MouseHover += new EventHandler(mouseViewHover); 
       }

        /// <summary>
        /// File.WriteAllText writes UTF-8 without a byte order mark and replaces any existing file.
        /// </summary>
        public void save(string file)
        {
            File.WriteAllText(file, this.Text);
        }


        public Panel getGutter() { return gutter;}
        public void setGutter(Panel g) { gutter = g; }


        // ------------------------------
        public string getText() { return this.Text;}
        /// <summary>
        /// New text resets codeStart, so later gutter redraws take their first row from the top of
        /// the view.
        /// </summary>
        public void setCode(string s)
        {
            this.Text = s;
            codeStart = 0;
        }
        public string getFileName() { return filename;}
        public void setFileName(string s) { filename = s;}
        public void setToolTip(ToolTip tt) { toolTip = tt; }

        /// <summary>
        /// The list order follows the Hashtable and is not sorted by line.
        /// </summary>
        public ArrayList getBreakpoints()
        {
            ArrayList ret = new ArrayList();
            foreach(DictionaryEntry ent in brk) {
               ret.Add(ent.Value);
            }
            return ret;
        }

        /// <summary>
        /// Convert.ToInt16 parses decimal and widens to int, so the boxed key matches the int keys
        /// toggleBreakpoint adds. Text that is not decimal, or a value above 32767, throws.
        /// </summary>
        public bool isBreakpoint(string addr)
        {
            int loc = Convert.ToInt16(addr);
            if(brk[loc] != null) return true;
            return false;
        }

        public void clearAllBreakpoints()
        {
           brk.Clear();
           Repaint();
        }

        /// <summary>
        /// Redraws the gutter from pixel 0, that is from the first visible line.
        /// </summary>
        public void Repaint()
        {
           getBreakpoints();
           drawGutter(0);
        }

        // ------------------------------
        private int getListVar(string line, int taddr)
        {
            // pasm
            //         w0(4029) |        81A0C400 mov 0x1f8, #0

            int ret = 0;
            // Expects four space-separated hex byte tokens between ')' and '|'; any other count
            // leaves the result 0, and a parse error is logged and also yields 0.
            char[] delima = { ' ' };
            string[] parts;
            int subs = 0;
            string str = line;

            try {
                // reduce line to just the hex bytes    
                str = str.Substring(0, str.IndexOf('|') - 1);
                // The cut ends two characters before '|' and starts two characters after ')', so
                // exactly one separator is expected on each side of the byte tokens.
                str = str.Substring(str.IndexOf(')') + 2); // put in arrays
                parts = str.Split(delima, StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length == 4) {
                    foreach (string p in parts) {
                        // The first token is the least significant byte: tokens 00 C4 A0 81 give
                        // 0x81A0C400, which is negative as an int.
                        ret |= Convert.ToByte(p, 16) << subs;
                        subs += 8;
                    }
                }
            }
            catch (Exception e) {
                Console.WriteLine(e.Message + ": " + line);
            }
            return ret;
        }

        /// <summary>
        /// Returns the four characters after '(' in the second whitespace token; for a token
        /// 0010(0004) that is 0004. It throws if the line has fewer than two tokens or too few
        /// characters after '('.
        /// </summary>
        public string getPasmListAddr(string line)
        {
            // pasm
            //         w0(4029) |        81A0C400 mov 0x1f8, #0
            // 
            char[] delima = { ' ' };
            string[] parts;
            string ret;
            parts = line.Split(delima, StringSplitOptions.RemoveEmptyEntries);
            ret = parts[1];
            ret = ret.Substring(ret.IndexOf('(') + 1, 4);
            return ret;
        }

        /// <summary>
        /// True only when the second token has '(' at index 4 and ')' at index 9, like 0010(0004).
        /// A line with fewer than two tokens throws.
        /// </summary>
        private bool isPasmList(string line)
        {
            char[] delima = { ' ' };
            string[] parts;
            parts = line.Split(delima, StringSplitOptions.RemoveEmptyEntries);
            if (parts[1].IndexOf("(") == 4 && parts[1].IndexOf(")") == 9) return true;
            return false;
        }

        /// <summary>
        /// Takes the first word of the trimmed text and compares it case-insensitively; an empty
        /// string comes back as an empty string, not null.
        /// </summary>
        public string getPasmListLabel(string line)
        {
            line = line.Trim();
            if (line.IndexOf(" ") > 0) 
              line = line.Substring(0, line.IndexOf(" "));
            if (notlabhash[line.ToUpper()] == null) return line;
            return null;
        }

        /// <summary>
        /// Reseeds varhash and clears varnames, then finds the first listing line containing the
        /// target marker. From the following lines it fills one slot per line until the line after
        /// the current one contains (0000). Any exception, such as running past the end of list,
        /// ends the scan with what was already collected. Afterwards MainForm gets the names and
        /// values, the text background is reset to white and all breakpoints are cleared.
        /// </summary>
        public void reset(string[] list, int taddr)
        {
            // varhash must restart with the same sixteen special registers the constructor seeds,
            // and no name of an earlier program stays in varnames.
            varhash.Clear();
            Array.Clear(varnames, 0, varnames.Length);
            varhash.Add("PAR", "1f0");
            varhash.Add("CNT", "1f1");
            varhash.Add("INA", "1f2");
            varhash.Add("INB", "1f3");
            varhash.Add("OUTA", "1f4");
            varhash.Add("OUTB", "1f5");
            varhash.Add("DIRA", "1f6");
            varhash.Add("DIRB", "1f7");
            varhash.Add("CTRA", "1f8");
            varhash.Add("CTRB", "1f9");
            varhash.Add("FRQA", "1fa");
            varhash.Add("FRQB", "1fb");
            varhash.Add("PHSA", "1fc");
            varhash.Add("PHSB", "1fd");
            varhash.Add("VCFG", "1fe");
            varhash.Add("VSCL", "1ff");

            // taddr is formatted in decimal, so a taddr of 16 searches for 16(0000).
            string tar = taddr.ToString().ToUpper()+"(0000)";
            string line = "";
            string str = "";
            string s;
            int i = 0;
            int j = 0;

            try {
                for (i = 0; i < list.Length; i++) {
                    line = list[i];
                    if (line.IndexOf(tar) > -1) {
                        str =  line.Substring(0, line.IndexOf('('));
                        // j is the slot index into vardata and varnames; it is not reset between
                        // matches and never passes 511.
                        while (j < 512) {
                            line = list[++i];
                            // The candidate label is the text after "| " cut at the next space.
                            if (line.IndexOf("| ") > 0) {
                               str = line.Substring(line.IndexOf("| ") + 2);
                               if (str.IndexOf(" ") > 0) {
                                 str = str.Substring(0, str.IndexOf(" "));
                               }
                               s = getPasmListLabel(str);
                               // A name already in varhash, including any of the sixteen register
                               // names, keeps its first address, and its varnames slot stays
                               // empty.
                               if (s != null && varhash[s] == null) {
                                  varhash.Add(s, getPasmListAddr(line));
                                  varnames[j] = s;
                               }
                            }
                            // vardata keeps its previous value for a slot whose line does not have
                            // the isPasmList shape.
                            if (isPasmList(line)) {
                                vardata[j] = getListVar(line, taddr + j);
                            }
                            // Looks one line ahead: a line containing (0000) starts the next block
                            // and stops this one.
                            line = list[i+1];
                            j++;
                            if (line.IndexOf("(0000)") > 0) break; // next function
                        }
                        i += j;
                    }
                }
            }
            catch (Exception e) {
               Console.WriteLine(e.Message);
            }
            // This runs even when the scan stopped on an exception, so partial tables are shown.
            main.showCogList(varnames, vardata);
            // Selects the whole text to reset its background, which removes any yellow step
            // highlight.
            SelectionStart = 0;
            SelectionLength = Text.Length;
            SelectionBackColor = Color.White;
            clearAllBreakpoints();
        }

        /// <summary>
        /// Reads all 512 addresses as four-digit upper-case hex, so 496 asks for 01F0. Addresses
        /// 496 and above come from getRegValue and the rest from getCogValue, and each value is
        /// parsed as hex. A failing read stops the loop with earlier slots already updated, and the
        /// list is shown anyway.
        /// </summary>
        public void showCogList()
        {
            int i = 0;
            try {
                for(i = 0; i < 512; i++) {
                    // 512-16 = 496 is 0x1F0, the first special register address in regs.
                    if (i >= (512-16)) {
                       vardata[i] = Convert.ToInt32(main.getRegValue(string.Format("{0:X4}", i)), 16);
                    }
                    else {
                       vardata[i] = Convert.ToInt32(main.getCogValue(string.Format("{0:X4}", i)), 16);
                    }
                }
            }
            catch (Exception e) {
               Console.WriteLine(e.Message);
            }
            main.showCogList(varnames, vardata);
        }

        /// <summary>
        /// Reads a value assignment and optional D:/S: operand fields from a step response, storing
        /// values into vardata and operand names into varhash. Every parse failure inside the try
        /// is logged and abandons the rest of the method.
        /// </summary>
        private void saveVars(string resp, string line)
        {
            char[] equals = { '=' };
            char[] delima = { ' ' };
            char[] terms  = { '\r', '\n' };

            string[] parts = resp.Split(equals, StringSplitOptions.RemoveEmptyEntries);
            // With no '=' followed by text, nothing is recorded.
            if (parts.Length < 2) return;
            string[] parts2 = parts[1].Split(delima, StringSplitOptions.RemoveEmptyEntries);
            // At least two tokens must follow the '='; this indexing sits outside the try, so a
            // shorter response throws to the caller.
            string var = parts2[0];
            string tmp = parts2[1];
            try {
                if (tmp.IndexOfAny(terms) > 0)
                    tmp = tmp.Substring(0, tmp.IndexOfAny(terms));
                int tint = 0;
                int varint = 0;
                // A register name becomes its hex address: "= OUTA 000000FF" gives address 1f4, so
                // vardata[500] becomes 255.
                if (regs[var] != null) {
                    if (varhash[var] == null)
                        varhash.Add(var, regs[var]);
                    Console.WriteLine("REG VAR {0} @ {1:X}", var, regs[var]);
                    var = (string)regs[var];
                }
                // A name that is neither a register nor hex throws here, so unnamed responses
                // store nothing.
                tint = Convert.ToInt32(var, 16);
                varint = Convert.ToInt32(tmp, 16); 
                vardata[tint] = varint; // put value in display
                Console.WriteLine("Variable@{0:X} = {1:X}", tint, varint);

                // Without an "S:" field at index 1 or later, only the first value is stored.
                int regind = resp.LastIndexOf("S:");
                if (regind < 1) return;

                string vard = "", vars = "";
                string destname = "";
                string srcname = "";

                string destflag = "";
                // D: and S: each give three hex characters that follow them within the text after
                // the last ": ".
                destflag = resp.Substring(resp.LastIndexOf(": "));
                vard = destflag.Substring(destflag.IndexOf("D:") + 2, 3);
                if (destflag.IndexOf("S:") > 0)
                   vars = destflag.Substring(destflag.IndexOf("S:") + 2, 3);
                // destflag starts with ": ", whose space is at index 1, so this keeps the three
                // characters after ": ". For ": mov D:010" that gives "mov".
                destflag = destflag.Substring(2, destflag.IndexOf(" ")+2);
                // Operand names are taken from the source line only if it contains those three
                // characters.
                if(line.Contains(destflag)) {   // valid info
                   destname = line.Substring(line.IndexOf(destflag) + destflag.Length);
                   // The destination name is the last space-separated word before the first comma:
                   // "  mov  count, #5" gives count.
                   destname = line.Substring(0,line.IndexOf(','));
                   destname = destname.Substring(destname.LastIndexOf(' ') + 1);
                   if (regs[vard] != null) {
                       if (varhash[vard] == null)
                            varhash.Add(vard, regs[vard]);
                       Console.WriteLine("REG VAR {0} @ {1:X}", vard, regs[vard]);
                       vard = (string)regs[vard];
                   }
                   // This parse only checks that the D: field is hex; a failure skips the source
                   // operand and the S: value.
                   varint = Convert.ToInt32(vard, 16);
                   if (varhash[destname] == null) 
                       varhash.Add(destname, vard);
                   else {
                       varhash[destname] = vard;
                   }
                   Console.WriteLine("DST VAR {0} @ {1:X}", destname, vard);

                   if (vars != "") {
                     srcname = line.Substring(line.IndexOf(destflag) + destflag.Length);
                     // The source name is the first word after the first comma, so "#5" is stored
                     // with its '#'.
                     srcname = line.Substring(line.IndexOf(',') + 1);
                     srcname = srcname.Trim();
                     if(srcname.IndexOf(' ') > 0)
                        srcname = srcname.Substring(0, srcname.IndexOf(' '));

                     if (regs[vars] != null) {
                         if (varhash[vars] == null)
                            varhash.Add(vars, regs[vars]);
                         Console.WriteLine("REG VAR {0} @ {1:X}", vars, regs[vars]);
                         vars = (string)regs[vars];
                     }
                     varint = Convert.ToInt32(vars, 16);
                     if (varhash[srcname] == null)
                         varhash.Add(srcname, vars);
                     else {
                        varhash[srcname] = vars;
                     }
                     Console.WriteLine("SRC VAR {0} @ {1:X}", srcname, vars);
                   }

                }

                // The S: field and the token after it are treated as address and value: "S:020
                // 0000000A" sets vardata[32] to 10.
                resp = resp.Substring(regind + 2);
                parts = resp.Split(delima, StringSplitOptions.RemoveEmptyEntries);
                var = parts[0];
                tmp = parts[1];
                // Upper-casing does not change the hex parse; it only applies when no CR or LF is
                // found after index 0.
                if (tmp.IndexOfAny(terms) > 0) {
                    tmp = tmp.Substring(0, tmp.IndexOfAny(terms));
                }
                else tmp = tmp.ToUpper();
                tint = 0;
                varint = 0;

                if (regs[var] != null) {
                  if (varhash[var] == null)
                    varhash.Add(var, regs[var]);
                  Console.WriteLine("REG VAR {0} @ {1:X}", var, regs[var]);
                  var = (string)regs[var];
                }
                tint = Convert.ToInt32(var, 16);
                varint = Convert.ToInt32(tmp, 16); 
                vardata[tint] = varint; // put value in display
             }
            catch (Exception e) {
                Console.WriteLine(e.Message);
            }
        }

//ew0000: 600D0014 | src = REG, dest = JMP , regdest = 0x10 D:000 S:00D, F:D UN:0 nr:0
//ew0004: A02A02FC | src = PC, dest = ALU , regdest = 0x1FC D:000 S:02A, F:D UN:1 nr:0ne
//ew0008: A861F1FF | src = EXA1, dest = OUT , regdest = 0x1FF D:000 S:061, F:D UN:1 nr:0ne
//ew000C: F5A801F2 | src = IO, dest = ALU , regdest = 0x1F2 D:000 S:0A8, F:D UN:0 nr:0

        private int PASMline(string resp, int lino, string[] list)
        {
            // Starts from list line lino and moves forward to the first line that contains the
            // response's leading operation token. A JMP token also stops at a line containing RET.
            // Any exception returns the line reached so far.
            string[] slook;
            string flags = "";
            string asmstr="";
            char[] delima = { ':' };
            int idx;
            int ret;

            try {
               // For the sample responses above, the piece found is the one ending in " D" before
               // D:000, and its first token is the hex word, such as 600D0014.
               slook = resp.Split(delima); // split command at :
               flags = "";
               idx = slook.Length-1;
               if(slook.Length > 2) { // flags exist
                  while(slook[idx].IndexOf(" D") < 0) idx--;
                  flags = slook[idx]; // pull out flags
                  char[] sdelima = { ' ' };

                  string[] parts = flags.Split(sdelima, StringSplitOptions.RemoveEmptyEntries);

                  // list[lino] is read before the bounds test, so running off the end throws and
                  // returns the last index reached.
                  while (true) {
                      asmstr = list[lino];
                      if (asmstr.Contains(parts[0]) || 
                      ( (parts[0].ToUpper() == "JMP") && asmstr.ToUpper().Contains("RET") ) || 
                      (lino > list.Length-1))
                         break;
                      lino++;
                  }
               }
            } catch (Exception) { return lino; }
            ret = lino;
           
            return ret;
        }

        /// <summary>
        /// Reads the flag letters after the last "D=" up to the first CR or LF: tokens from the
        /// third onward are joined, so "D= 1F4 ZC" gives ZC. Only C, Z and ZC set the flags; any
        /// other text leaves MainForm's flags as they were.
        /// </summary>
        private void setFlags(string resp)
        {
            string flags = "";
            char[] delima = { ' ' };
            string[] parts;
            int i;

            if (resp.LastIndexOf("D=") > 0) {
               flags = resp.Substring(resp.LastIndexOf("D="));
               if (flags.IndexOf("\r") > 0)
                  flags = flags.Substring(0, flags.IndexOf("\r"));
               if (flags.IndexOf("\n") > 0)
                  flags = flags.Substring(0, flags.IndexOf("\n"));
               parts = flags.Split(delima, StringSplitOptions.RemoveEmptyEntries);
               if (parts.Length > 2) {
                  string whole = "";
                  for (i = 2; i < parts.Length; i++) {
                        whole += parts[i];
                  }
                  if (whole == "C") { 
                     main.setCarry(1);
                     main.setZero(0);
                     return;
                   }
                   if (whole == "Z") { 
                     main.setCarry(0);
                     main.setZero(1);
                     return;
                   }
                   if (whole == "ZC") { 
                     main.setCarry(1);
                     main.setZero(1);
                     return;
                   }
               }
            }
            else { 
                // Without a "D=" after index 0, both carry and zero are cleared.
                main.setCarry(0);
                main.setZero(0);
            }
        }

        /// <summary>
        /// Handles one debugger step. The location must look like name::number; the number is
        /// refined by PASMline and used as a zero-based index into Lines.
        /// </summary>
        public void showSpinStep(string resp, string line, string[] list)
        {
            
            int lino = 0;
            string fname="";
            // Only the text before the first space is the location.
            string[] refs = line.Split(' ');
            string[] location = refs[0].Split(':');
            // "prog::12" splits into prog, an empty piece and 12, which is what the empty second
            // piece tests for.
            if (location.Length > 1 && location[1].Length == 0) {
                fname = location[0];
                try {
                    lino = Convert.ToInt32(location[2]);
                    lino = PASMline(resp, lino, list);
                } catch (Exception) { }
            }
            // Variables and flags are updated even when the location does not parse or lies
            // outside the text.
            saveVars(resp, line);
            setFlags(resp);

            // Out-of-range lines and unnamed locations change neither the highlight nor the
            // gutter.
            if (lino < 0 || lino > Lines.Length-1) return;
            if (fname.Length == 0) return;

            // A step into a different file forgets the old highlight index, because it belongs to
            // other text.
            if (oldfile.Length > 0 && !oldfile.Equals(fname)) {
                laststepline = -1;
            }

            oldfile = fname;

            // Clears the previous yellow highlight before drawing the new one.
            if (laststepline >= 0) {
                SelectionStart = GetFirstCharIndexFromLine(laststepline);
                SelectionLength = Lines[laststepline].Length;
                SelectionBackColor = Color.White;
            }

            // Leading spaces are skipped so the highlight starts at the first other character;
            // tabs are not skipped.
            int idx = GetFirstCharIndexFromLine(lino);
            char[] linechars = Lines[lino].ToCharArray();
            int ws = 0;
            foreach(char cx in linechars) {
                if (cx != ' ') break;
                idx++;
                ws++;
            }

            SelectionStart = idx;
            SelectionLength = Lines[lino].Length - ws;
            SelectionBackColor = Color.Yellow ;

            // Scrolls on the first step, on a jump of more than a screenful, and on any backward
            // move.
            int h = getVisibleLineCount();
            if (laststepline < 0) {
                ScrollToCaret();
            }
            else if (Math.Abs(lino - laststepline) > h) ScrollToCaret();

            if (lino < laststepline) ScrollToCaret();
            SelectionLength = 0;
            laststepline = lino;
            // pc is one less than the highlighted zero-based line.
            pc = lino-1;
            drawGutter(0);
        }

        // ---------------------------
        private int getLineCount() { return Lines.Length; }

        /// <summary>
        /// Counts lines in 94% of the height, minus one: a height of 401 with a 16-pixel font gives
        /// 400*94/16 = 2350, then 23 - 1 = 22.
        /// </summary>
        private int getVisibleLineCount()
        {
            int fontHeight = Font.Height;
            // Integer arithmetic truncates at each division.
            int a = (((this.Height - 1) * 94) / fontHeight);
            int b = a / 100 - 1;
            return b;
        }

        /// <summary>
        /// start is a pixel y in the editor; the line found 4 pixels above it becomes the first
        /// row.
        /// </summary>
        private void drawGutter(int start)
        {
            // Font can be null while the control is still being created, and the events above can
            // fire before then.
            if (Font == null) return; // not loaded yet

            gutter.Height = Height;
            int lineCount = getLineCount();
            int linesPerPage = getVisibleLineCount()+1;

            // Keeps the editor just to the right of the gutter.
            Left = gutter.Width;

            // Row spacing in pixels: a height of 401 with 23 rows gives 17.
            int guttStart = Height / (linesPerPage);
            Graphics g = gutter.CreateGraphics();
            tbLines.Text = "";

            using (Brush back = new SolidBrush(gutter.BackColor))
                g.FillRectangle(back, gutter.Left, gutter.Top, gutter.Width, gutter.Height);

            // Gutter numbers are one-based while brk keys and pc are zero-based.
            int topl = getLineNumber(start); 

            int topp =4;
            int leftp = tbLines.Width+1;
            for (int i = 0; i < linesPerPage ; i++)
            {
                int ln = i + topl;
                // The text box is rebuilt from empty on each redraw.
                tbLines.Text += " " + (ln + 1) + "\r\n";

                if (brk[ln] != null) {
                    g.FillEllipse(brkbrush, leftp+1, i * guttStart+ topp, 12, 12);
                }

                // A 12-by-3 bar plus two short vertical bars at its right end form the arrow.
                if (ln == pc) {
                    g.FillRectangle(pcbrush, leftp+2, i * guttStart + topp+5, 12, 3);

                    g.FillRectangle(pcbrush, leftp + 11, i * guttStart + topp + 4, 1, 5);
                    g.FillRectangle(pcbrush, leftp + 9, i * guttStart + topp + 3, 2, 7);
                }
            }
            g.Dispose();
        }

        /// <summary>
        /// Moves the caret to the top-left character and then selects the whole line under pixel
        /// y-2, through to the start of the next line.
        /// </summary>
        private void alignRtf(int y)
        {
            Focus();
            int cidx = 0;
            int llen;
            Point pt = new Point(0, 0 + 1); // move off top  pixel 
            cidx = GetCharIndexFromPosition(pt);
            SelectionStart = cidx;
            SelectionLength = 0;

            // GetFirstCharIndexFromLine returns -1 past the last line, which the check below
            // replaces with TextLength.
            pt = new Point(0, y - 2);
            cidx = GetCharIndexFromPosition(pt);
            int ln = GetLineFromCharIndex(cidx);
            llen = GetFirstCharIndexFromLine(ln + 1);
            // The last line has no next line, so its selection runs to the end of the text.
            if (llen < 0) llen = TextLength;
            SelectionStart = cidx;
            SelectionLength = llen - cidx;
        }

        /// <summary>
        /// Returns the zero-based line of the character nearest the left edge, 4 pixels above y.
        /// </summary>
        private int getLineNumber(int y)
        {
            int cidx = GetCharIndexFromPosition(new Point(0, y-4));
            int ln = GetLineFromCharIndex(cidx);
            return ln;
        }

        /// <summary>
        /// Clicks in the bottom 1.5 font heights are ignored; with a height of 400 and a 16-pixel
        /// font, only y up to 376 counts.
        /// </summary>
        private void gutter_MouseClick(object sender, MouseEventArgs e)
        {

            int pixCodeHeight = Height - (int)(1.5 * Font.Height);
            if (e.Y > pixCodeHeight) 
                return;

            alignRtf(e.Y);

            int ln = getLineNumber(e.Y);

            toggleBreakpoint(ln);
        }

        /// <summary>
        /// brk is keyed by ln-1, while MainForm receives ln itself as filename::ln.
        /// </summary>
        public void toggleBreakpoint(int ln)
        {
            int lnr = ln;
            ln--;
            // A breakpoint is added locally only when MainForm's toggle returns true.
            if (brk[ln] == null) {
                if (main.toggleBreak(filename + "::"+ lnr.ToString() )) {
                    if (brk[ln] == null) brk.Add(ln, ln);
                }
            }
            else {
                // Removal is local first, and MainForm is told regardless of its result.
                brk.Remove(ln);
                main.toggleBreak(filename + "::" + lnr.ToString());
            }
            drawGutter(0);
        }

        private void colorFile(RichTextBox rtb) {
            int soffset = 0;
            int dcount = 0;
            int i;
            int li = 0;

            string fstr = rtb.Text;

            char[] delima = { '\n' };
            string[] lines = fstr.Split(delima);
            int lc = lines.Length;

            soffset = 0;
            dcount = 0;

            li = 0;

            rtb.SelectionStart = 0;
            rtb.BackColor = spinColors[0];
            rtb.SelectionColor = Color.Black;

            foreach (string linex in lines) {
                for (i = 0; i < spinSections.Length; i++) {
                   if (linex.IndexOf(spinSections[i]) > 0 ) {
                        soffset = li;
                        rtb.SelectionStart = li;
                        rtb.BackColor = spinColors[i];
                        dcount++;
                        dcount = dcount % spinColors.Length;
                        break;
                   }
                }
                soffset += lines[li].Length;
                rtb.SelectionLength = soffset;
                li++;
            }
        }

        /// <summary>
        /// Each view-change handler redraws the gutter from codeStart.
        /// </summary>
        private void eventViewChange(Object sender, EventArgs e)
        {
            drawGutter(codeStart);
        }

        private void keyDownViewChange(Object sender, KeyEventArgs e)
        {
            drawGutter(codeStart);
        }
        private void keyPressViewChange(Object sender, KeyPressEventArgs e)
        {
            drawGutter(codeStart);
        }
        private void mouseViewChange(Object sender, MouseEventArgs e)
        {
            drawGutter(codeStart);
        }
        private void mouseWheelChange(Object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// The tooltip is updated only when the position actually changes; the position is stored
        /// either way.
        /// </summary>
        private void mouseMove(Object sender, MouseEventArgs e)
        {
            if (mx != e.X || my != e.Y)
            {
                mx = e.X;
                my = e.Y;
                mouseViewHover(sender, e);
            }
            mx = e.X;
            my = e.Y;
        }
        /// <summary>
        /// c|32 maps A–Z onto a–z, so only ASCII letters pass. '_', ':' and '#' count as word
        /// characters, so #name and a::b are taken as one word.
        /// </summary>
        private bool isalnum(char c)
        {
            if( ( c >= '0' && c <= '9' )  || 
                ((c|32) >= 'a' && (c|32) <= 'z' ) ||
                 c == '_' || c == ':' || c == '#'
              )
                return true;
            return false;
        }

        /// <summary>
        /// Finds the word under the pointer, looks its address up in varhash and shows "$address
        /// $value" for 4 seconds, 15 pixels below and right of the pointer. Any exception, such as
        /// an empty text or an index past the end, is written to the console.
        /// </summary>
        private void mouseViewHover(Object sender, EventArgs e)
        {
           // Probes one pixel right of the pointer.
           Point pt = new Point(mx+1, my);
           int idx;
           idx = GetCharIndexFromPosition(pt);
           toolTip.UseAnimation = false; 
           toolTip.UseFading = false;

           int left=0;
           int right=0;
           string vr = "";
           string outs = "";
           int dur = 4000;

           int off = 15;
           int off1 = 15;

try {
           // A non-word character under the pointer hides any open tooltip.
           if (!isalnum(Text[idx])) {
               toolTip.Hide(this);
               return;
           }
           while (idx < Text.Length && isalnum(Text[idx])) { // find word end
             idx++;
           }

           right = idx--;
           while (idx > 0) {   // find word start
              if (!isalnum(Text[idx])) break;
              idx--;
           }
           // right becomes the word length and left its first index.
           left=idx=idx+1;
           right = right-left;

           if (left > 0 && right > 0) {
               vr = Text.Substring(left, right);
               if (vr == null) {
                   toolTip.Hide(this);
                   return;
               }
               string key = vr;
               string addr = "";
               outs = "";
               // A '#'-prefixed word is looked up without the '#', and its varhash address is
               // added in front of the value.
               if (vr[0] == '#') {
                   vr = vr.Substring(1);
                   foreach (DictionaryEntry de in varhash) {
                        if ((string) de.Key == vr) {
                          addr = ("$" + (string) de.Value + " ");
                          break;
                        }
                   }
               }
               // Register names are matched case-insensitively and read through getRegValue at
               // their varhash address; any other name uses getCogValue.
               if (regs[vr.ToUpper()] != null) {
                   vr = vr.ToUpper();
                   outs += main.getRegValue((string) varhash[vr]);
               }
               else {
                   outs += main.getCogValue((string)varhash[vr]);
               }
               // Returning here keeps a tooltip for the same word from being shown again.
               if (key == lastHover) return;
               if (outs.Length > 0) {
                   lastHover = key;
                   toolTip.ToolTipTitle = key;
                   toolTip.Show(addr + "$" + outs, this, mx+off, my+off1, dur);
                   // The sleep runs on the UI thread, so the editor does not respond for half a
                   // second after each tooltip.
                   Thread.Sleep(500);
               } 
           }
           else {
               toolTip.Hide(this);
           }

}catch (Exception er) {
            // Hover errors are only logged, so the editor keeps running.
            Console.WriteLine(er.Message + " : " + er.StackTrace);
}
        }
    }
}
