using System;
using System.Collections;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace PropellerDebug
{
    /* class to build debug information */
    class BSTC : CompList
    {
        private const string objs = ": Object Name : ";
        private const string cons = "= CONs ";
        private const string obhds = "Object Base is ";
        private const string dats = "Object DAT Block";
        private const string meths = "Spin Block ";
        private const string vars = "VAR offset: ";
        private const string vsect = "= VAR Section =";
        private const string pubs = "PUB ";
        private const string pris = "PRI ";
        private const string mpubs = "'PUB ";
        private const string mpris = "'PRI ";
        private string src, topspin;
        ListBox fileList;
        
        /*
         * ArrayList filenames
         * list of source filenames in project
         *  */
        ArrayList filenames = null, objnames = null;
        Hashtable pasmhash, sasmhash, spinbchash;

        /// <summary>
        /// The debhash argument is not stored; only the listing text and top file name are kept.
        /// </summary>
        public BSTC(string topfile, string s, Hashtable debhash)
            : base()
        {
            src = s;
            topspin = topfile;
            // Spin line to assembly text map, filled by scrapeMethods across every object scraped.
            spinbchash = new Hashtable();
        }

        public void scrapeObjsAndFiles(ListBox list)
        {
            fileList = list;
            if (objnames != null)
            {
                objnames.Clear();
            }
            if (filenames != null)
            {
                filenames.Clear();
            }
            objnames = new ArrayList();
            filenames = new ArrayList();

            try
            {
                fileList.Items.Clear();
                string[] sa;
                /* search the lines for the string ": Object Name : " which
                * gives the name of each object.
                */
                int ndx = 0;
                string s;
                // Lines are split on '\r' and the trailing '\n' trimmed, so both CRLF and bare CR
                // listings work.
                sa = src.Split('\r');
                foreach (string sl in sa)
                {
                    s = sl.Trim('\n');
                    if (s.IndexOf(objs) >= 0)
                    {
                        ndx = s.IndexOf(objs);
                        // Everything after the marker is the object name, e.g. "Main" gives file
                        // "Main.spin".
                        string fn = s.Substring(ndx + objs.Length);
                        objnames.Add(fn);
                        filenames.Add(fn + ".spin");
                        fileList.Items.Add(fn + ".spin");
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message + " : " + e.StackTrace);
            }
        }

       

        public Hashtable getSpinBcHash()
        {
            return (spinbchash);
        }
    
        public ArrayList getFilenames()
        {
            return (filenames);
        }

        public ArrayList getObjectNames() { return (objnames); }

        /* scrape the address of the first PUB method in the object section:
         * a "Spin Block" line followed by a PUB line, then the first
         * "Addr : " line after it holds the address
         */
        public string scrapeMain(string obj)
        {
            string sect = getObjectSection(obj);
            string meths = "Spin Block";
            string[] sa;
            sa = sect.Split('\r');
            for (int i = 0; i < sa.Length; i++)
            {
                try
                {
                    sa[i] = sa[i].Trim();
                    if (sa[i].Length == 0) continue;
                    if (sa[i].IndexOf(meths) < 0)
                    {
                        continue;
                    }
                    // Only a Spin Block whose next line is a PUB counts; reading past the last
                    // line throws and is caught.
                    if (sa[i + 1].IndexOf(pubs) < 0)
                    {
                        continue;
                    }
                    // Skips forward to the first "Addr : " line; the address is the text between
                    // the first and second colons.
                    while (sa[++i].IndexOf("Addr : ") < 0)
                    {
                    }
                    string s = sa[i];
                    string[] tmp = s.Split(':'); // get line number & addr
                    s = tmp[1].Trim();
                    return s;
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message + " : " + e.StackTrace);
                }
            }
            return null;
        }

        /* this function finds the section of the .bst with the name of the
         * object.  The section starts after the line "Object Base is "
         * following the object name.
         */
        private string getObjectSection(string obj)
        {
            /* get the name of the debug object without the .spin extension */
            obj = obj.Substring(0, obj.IndexOf(".spin"));
            /* get the source after the start of the object section specified */
            string last = "Object " + obj;
            // The name must end at a word boundary, so a name that is a prefix of another
            // does not pick that object.
            Match found = Regex.Match(src, Regex.Escape(last) + @"\b");
            int start = found.Success ? found.Index : -1;
            // Null is returned when the object or its base line is absent; callers then throw on
            // Split.
            if (start < 0) return null;
            string s = src.Substring(start);
            start = s.IndexOf(obhds);
            if (start < 0) return null;
            start += obhds.Length;
            string sect = s.Substring(start);
            s = sect;
            // The section runs up to the next object's base line in the cut string.
            int end = s.IndexOf(obhds);
            if (end >= 0) sect = s.Substring(0, end);
            return (sect);
        }


        /* parse the method names from the PUB and PRI lines of an object
         * and pair each with the first opcode address following it
         */
        public Hashtable scrapeMethodAddrs(string obj)
        {
            Hashtable addrh = new Hashtable();
            string sect = getObjectSection(obj);
            string[] sa;
            string[] ss;
            string name, addr;
            sa = sect.Split('\r');
            for (int i = 0; i < sa.Length; i++)
            {
                try
                {
                    sa[i] = sa[i].Trim();
                    if (sa[i].Length == 0) continue;
                    if (sa[i].IndexOf(pubs) < 0 && sa[i].IndexOf(pris) < 0) continue;
                    ss = sa[i].Split(' ');
                    name = ss[1].Trim();
                    // The name ends at "(" for methods with parameters, else at ":" for a return
                    // or local list.
                    if (name.IndexOf("(") > 0)
                    {
                        name = name.Substring(0, name.IndexOf("("));
                    }
                    else if (name.IndexOf(":") > 0)
                    {
                        name = name.Substring(0, name.IndexOf(":"));
                    }
                    // The index also moves the outer loop, so lines up to the address are not
                    // scanned again.
                    while (sa[i].IndexOf("Addr : ") < 0)
                    {
                        i++;
                    }
                    addr = sa[i];
                    ss = addr.Split(':');
                    addr = ss[1].Trim();
                    // Add throws on a repeated name; the catch logs it and keeps the first
                    // address.
                    addrh.Add(name, addr);
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message + " : " + e.StackTrace);
                }
            }
            return (addrh);
        }

        #region scrapeCons
        public Hashtable scrapeCon(string obj)
        {
            Hashtable cont = new Hashtable();
            /* get the section of the bst file containing this object */
            string objsect = getObjectSection(obj);
            /* the beginning of a CON definition starts in the object section with 
                constant */
            string conloc = "Constant ";
            string[] sa;
            /* split the object section of the file into lines */
            sa = objsect.Split('\r');
            for (int i = 0; i < sa.Length; i++)
            {
                try
                {
                    /* trim the line and get out on empty lines */
                    sa[i] = sa[i].Trim();
                    if (sa[i].Length == 0) continue;
                    /* if this is not a CON definition, get out */
                    if (sa[i].IndexOf(conloc) < 0) continue;
                    // Only lines with " = " hold a value; the name is left of "=" and the value
                    // text right of it.
                    if (sa[i].IndexOf(" = ") < 0) continue;
                    objsect = sa[i].Substring(conloc.Length);
                    string[] ss = objsect.Split('='); 
                    string name = ss[0].Trim();
                    string numstr = ss[1].Trim();
                    // Keys are "object::name", e.g. "Main.spin::BAUD".
                    cont.Add(obj+objmsep+name, numstr);
                    /* this is the constant definition line done, next 
                    ** is the next constant or end of the section
                    */
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message + " : " + e.StackTrace);
                }
            }
            return (cont);
        }
        #endregion

        #region getDat
        /* this scrape function pulls the symbol offsets from the DAT block
         * of an object
         */
        public Hashtable scrapeDat(string obj)
        {
            Hashtable dath = new Hashtable();
            /* get the section of the bst file containing this object */
            string objsect = getObjectSection(obj);
            /* the beginning of the DAT data starts with DAT Block */
            string[] sa;
            /* split the section into lines in prep for iteration */
            sa = objsect.Split('\r');
            int i, k;
            string name;
            string os;
            // Starts at the second line, so a DAT marker on the first line is never seen.
            for (i = 1; i < sa.Length; i++)
            {
                /* indicates start of DAT block */
                sa[i] = sa[i].Trim();
                if (sa[i].Length == 0) continue;
                if (sa[i].IndexOf(dats) < 0) continue;

                /* found the datablock, take the byte, word and long items */
                for (k = i + 2; sa[k].IndexOf("|===") < 0; k++)
                {
                    objsect = sa[k];
                    try
                    {
                        string[] cols = objsect.Split('|');
                        if (cols.Length < 2) continue;
                        name = cols[1].Trim();
                        string sname = name.ToLower(); // byte word long
                        if (sname.Length > 1)
                        {
                            // A leading space is required, so the name must come before the byte,
                            // word or long type.
                            if (sname.IndexOf(" byte") > 0
                                || sname.IndexOf(" word") > 0
                                || sname.IndexOf(" long") > 0)
                            {
                                name = name.Substring(0, name.IndexOf(' '));
                                string[] offsas = cols[0].Split(')');
                                os = offsas[0];
                                // The offset is the text before "(" in the first column.
                                os = os.Substring(0, os.IndexOf('(')).Trim();
                                // A repeated symbol keeps its first offset.
                                if (dath[obj + objmsep + name] == null)
                                {
                                    dath.Add(obj + objmsep + name, os);
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine(e.Message + " : " + e.StackTrace);
                    }
                }
            }
            return (dath);
        }
        #endregion

        #region scrapeObj
        public Hashtable scrapeObj(string obj)
        {
            Hashtable objh = new Hashtable();
            string s, val;
            string[] sa;
            int strt;
            string name;
            try
            {
                sa = src.Split('\r');
                /* the "Object Address : " string has the address
                 * where an object begins
                 */
                string oas = "Object Address : ";
                // Object addresses precede the binary image summary, so scanning stops there.
                foreach (string lin in sa)
                {
                    s = lin.Trim('\n');
                    /* get out of here if all objects scraped */
                    if (s.IndexOf("Binary Image Information") >= 0)
                    {
                        break;
                    }
                    if (s.IndexOf(oas) >= 0)
                    {
                        strt = s.IndexOf(oas);
                        val = s.Substring(strt + oas.Length);
                        string[] lsa = val.Split(':');
                        val = lsa[0].Trim();
                        // The name is the third colon field and the address the first; a malformed
                        // line is skipped and a repeated name keeps its first address.
                        if (lsa.Length < 3) continue;
                        name = lsa[2].Trim();
                        if (objh[name] == null) objh.Add(name, val);
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message + " : " + e.StackTrace);
            }
            return (objh);
        }
        #endregion

        #region scrapeVars
        public Hashtable scrapeVar(string obj)
        {
            Hashtable varh = new Hashtable();
             /* get the section of the bst file containing this object */
            string objsect = getObjectSection(obj);
            /* a VAR definition starts in the object section with 
                "VBASE : " */
            string varloc = "VBASE : ";
            // VBASE is read from the first "VBASE : " anywhere in the listing, taking at most 100
            // characters; fewer left throws.
            int ndx = src.IndexOf(varloc);
            string s = src.Substring(ndx, 100);
            string[] sa;
            string[] tmpa = s.Split('\r');
            sa = tmpa[0].Split(':');
            s = sa[1].Trim();
            // The base is hex, e.g. "0040" gives 64.
            int vartot = System.Convert.ToInt32(s, 16);
           sa = objsect.Split('\r');
           for (int i = 0; i < sa.Length; i++)
            {
                try
                {
                    /* trim the line and get out on empty lines */
                    sa[i] = sa[i].Trim();
                    if (sa[i].Length == 0) continue;
                    /* if this is not a VAR definition, get out */
                    if (sa[i].IndexOf(varloc) < 0) continue;
                    objsect = sa[i].Substring(varloc.Length);
                    string[] ss = objsect.Split(' ');
                    // Lines with fewer than five space fields are not variable entries.
                    if (ss.Length < 5) continue;
                    string varname = ss[ss.Length-1].Trim();
                    int varloc1 = System.Convert.ToInt32(ss[0], 16);
                    // Offsets are made absolute, e.g. offset 0x0004 plus base 0x0040 gives "0044".
                    varloc1 += vartot;
                    s = varloc1.ToString("X4");
                    // The value is the hex address followed by the second and fourth fields of the
                    // line.
                    varh.Add(obj + objmsep + varname, s + " "+ss[1]+" " + ss[3]);
                    /* this is the variable definition line done, next 
                    ** is the next variable or end of the section
                    */
                }
                catch (Exception e) {
                    Console.WriteLine(e.Message + " : " + e.StackTrace);
                }
            }
            return (varh);
        }
        #endregion

        #region scrapeLocals
        public Hashtable scrapeLocals(string obj)
        {
            Hashtable loch = new Hashtable();
            /* get the section of the bst file containing this object */
            string objsect = getObjectSection(obj);

            string methstr = "Spin Block";
            string srchstr = "Local";
            string[] sa;
            sa = objsect.Split('\r');
            for (int i = 0; i < sa.Length; i++)
            {
                try
                {
                    /* trim the line and get out on empty lines */
                    sa[i] = sa[i].Trim();
                    if (sa[i].Length == 0) continue;
                    /* if this is not a method block, get out */
                    if (sa[i].IndexOf(methstr) < 0) continue;
                    string s = sa[i];
                    string[] lsa = s.Split(' ');
                    if (lsa[2].IndexOf("(") > 0)
                    {
                        // The name in lsa[2] ends at its parameter list or at its colon suffix.
                        s = lsa[2].Substring(0, lsa[2].IndexOf("(")).Trim();
                    }
                    else if (lsa[2].IndexOf(":") > 0)
                    {
                        s = lsa[2].Substring(0, lsa[2].IndexOf(":")).Trim();

                    }
                    else
                    {
                        s = lsa[2].Trim();
                    }
                    ArrayList ndxal = new ArrayList();
                    // Locals are read up to the next "|===" rule after the Spin Block line.
                    for (int k = i + 1; sa[k].IndexOf("|===") < 0; k++)
                    {
                        objsect = sa[k];
                        if (objsect.IndexOf(srchstr) >= 0)
                        {
                            lsa = objsect.Split(' ');
                            string typ = lsa[lsa.Length-1].Trim();
                            // Lines with "Variable" as the second word carry the offset one field
                            // later.
                            if (lsa[1].Equals("Variable"))
                                lsa = lsa[3].Split(':');
                            else
                                lsa = lsa[2].Split(':');

                            string strnum = lsa[1].Trim();
                            // The return value is stored as lower-case "result".
                            if (typ.Equals("Result")) typ = "result";
                            ndxal.Add(obj + objmsep + s + ":LOCAL:" + typ);
                            loch.Add(obj + objmsep + s + ":LOCAL:" + typ, strnum);
                        }
                    }
                    /* iterate the entire list of locals decreasing to the correct offset*/
                    for (int j = 0; j < ndxal.Count; j++)
                    {
						string ks;
                        ks = ndxal[j].ToString();
                        if (loch[ks] != null)
                        {
                            string bloch = loch[ks].ToString();
                            int runloc = System.Convert.ToInt32(bloch, 16);
                            // Offsets are reversed from the top of the frame, e.g. three locals
                            // with offset 4 give (3-1)*4-4 = 4.
                            runloc = (ndxal.Count-1)*4 - runloc; // determine number of local byte long to decrement
                            bloch = runloc.ToString("X4");
                            loch[ks] = bloch;
                        }
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message + " : " + e.StackTrace);
                }
            }
            return (loch);
        }
        #endregion

        #region scrapeMethods
        /* get the methods in an object:
         *  a. get the address of the first opcode in each method
         *  b. get the line number and address in the .spin (.bst) file
         *  c. build the assembled code strings for each address
         */

        public ArrayList scrapeMethods(string obj, string sf)
        {
            /* spinhash is a hashtable of "address", "obj@linenumber::method"
             * pairs for the first address of each method
             */
            Hashtable spinhash = new Hashtable();
            /* funcaddrhash holds the text following the first line
             * of each method indexed by method name
             */
            Hashtable funcaddrhash = new Hashtable();
            /* pubpritab is a hashtable of "address", "obj@linenumber::method#source" pairs */
            Hashtable pubpritab = new Hashtable();
            /* mtdsrchash is a hashtable of addresses and assembled code lines */
            Hashtable mtdsrchash = new Hashtable();

            string sect = getObjectSection(obj);
            // The method scan starts at the first "Spin Block "; none gives -1 and Substring
            // throws.
            int start = sect.IndexOf(meths); // points to the first spin block (method)
            string spinbc = sect.Substring(start);

            string[] sa;
            sa = spinbc.Split('\r');
            string s, lastpri = "", asmlineno = "", lineadd = "", addr = "";
            string[] lse = null;
            int lineno = 0;
            int lim = sa.Length;
            // An array so the helpers can move the shared line index; ndx[1] tracks the source
            // position.
            int[] ndx = new int[2];
            for (ndx[0] = 0; ndx[0] < lim - 1; ndx[0]++)
            {
                try
                {
                    sa[ndx[0]] = sa[ndx[0]].Trim('\n');
                    if (sa[ndx[0]].Length == 0) { continue; }
                    // A line starting with "Object " begins the next object, so the scan ends
                    // there.
                    if (sa[ndx[0]].IndexOf("Object ") == 0) break;
                    /* find the Spin Block string which starts the method section */
                    if (sa[ndx[0]].IndexOf(meths) >= 0 || sa[ndx[0]].IndexOf("Method") >= 0)
                    {
                        s = sa[ndx[0]];
                        s = s.Trim('\n');
                        string[] as2 = s.Split(' ');
                        // The third space field of the block line is the method name.
                        lastpri = as2[2];
                        int k = ndx[0];
                        while (sa[k].IndexOf("|===") < 0)
                        {
                            k++;
                        }
                        /* get the source line number and the source text */
                        sa[k + 1] = sa[k + 1].Trim();
                        string srcline = sa[k + 1].Trim();
                        srcline = srcline.Substring(0, srcline.IndexOf(' '));
                        try
                        {
                            // A non-number here means no source line; the catch skips to the next
                            // rule and moves on.
                            lineno = System.Convert.ToInt32(srcline);
                        }
                        catch (Exception ex)
                        {
                            while (sa[k = k + 1].IndexOf("|===") < 0)
                            {
                                ndx[0] = k;
                            }
                            ndx[0]++;
                            System.Console.WriteLine(ex.Message + " : " + ex.StackTrace);
                            continue;
                        }
                        srcline = sa[k + 1].Trim();
                        srcline = srcline.Substring(srcline.IndexOf(' '));
                        asmlineno = srcline;
                        while (sa[k].IndexOf("Addr : ") < 0)
                        {
                            k++;
                        }
                        /* get the first address after the spin line */
                        lineadd = sa[k];
                        lineadd = lineadd.Trim('\n');
                        lineadd = lineadd.Substring("Addr : ".Length);
                        lse = lineadd.Split(':');
                        addr = lse[0].Trim();
                        // The first address seen for a method is kept; later ones do not replace
                        // it.
                        if (spinhash[addr] == null)
                        {
                            spinhash[addr] = (obj + linosep + lineno + objmsep + lastpri);
                        }
                        if (pubpritab[addr] == null)
                        {                       
                            pubpritab[addr] = (obj + linosep + lineno + objmsep + lastpri + mlinsep + asmlineno);
                        }
                        
                        string ndx1 = sa[ndx[0] + 1].Trim();
                        int pos = ndx1.IndexOf("(");
                        if (pos < 0) pos = ndx1.IndexOf(":");
                        if (pos < 0) pos = ndx1.IndexOf("|");
                        // The space search starts at character 5 to get past the keyword.
                        if (pos < 0) pos = ndx1.IndexOf(" ", 5);
                        if (pos < 0) pos = ndx1.IndexOf("\n");
                        if (pos < 0) pos = ndx1.IndexOf("\r");
                        if (pos < 0)
                        {
                            // Add throws on a repeated method name; the catch then skips that
                            // block's assembly.
                            funcaddrhash.Add(lastpri.Trim(), "");
                        }
                        else
                        {
                            funcaddrhash.Add(lastpri.Trim(), ndx1.Substring(pos + 1).Trim());
                        }
                        // catAsmSrc reads forward from the first "Addr : " line and leaves the
                        // index before the next line.
                        ndx[0] = k;
                        /* store the asm source into a hash table */
                        lineadd = catAsmSrc(lineadd, sa, ndx, obj, lineno, lastpri, pubpritab, asmlineno);
                        mtdsrchash.Add(addr, lineadd);
                        if (spinbchash[obj + linosep + lineno] == null)
                        {
                            spinbchash.Add(obj + linosep + lineno, lineadd);
                        }
                        continue;

                    } /* end of if spin block found check*/
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message + " : " + e.StackTrace);
                }
                try
                {
                    // Other lines are taken as a source line number and text, with the next line
                    // holding the address.
                    s = sa[ndx[0]].Trim();
                    asmlineno = s.Substring(s.IndexOf(' '));
                    lineno = System.Convert.ToInt32(s.Substring(0, s.IndexOf(' ')));
                    lineadd = sa[++ndx[0]].Trim('\n');
                    lse = lineadd.Split(':');
                    addr = lse[1].Trim();
                    // Only addresses scrapeAllSasm already holds are updated; this throws if that
                    // method has not run.
                    if (sasmhash[addr] != null)
                    {
                        sasmhash[addr] = obj + linosep + lineno + objmsep + lastpri;
                    }
                }
                catch (Exception e)
                {
                    System.Console.WriteLine(e.Message + " : " + e.StackTrace);
                }
                try
                {
                    if (pubpritab[addr] == null)
                    {
                        pubpritab[addr] = (obj + linosep + lineno + objmsep + lastpri + mlinsep + asmlineno);
                    }
                    lineadd = catAsmSrc(lineadd, sa, ndx, obj, lineno, lastpri, pubpritab, asmlineno);
                    // A repeated address throws and is logged; the first assembly text stays.
                    mtdsrchash.Add(addr, lineadd);
                    if (spinbchash[obj + linosep + lineno] == null)
                    {
                        spinbchash.Add(obj + linosep + lineno, lineadd);
                    }
                }
                catch (Exception e) {
                    System.Console.WriteLine(e.Message + " : " + e.StackTrace);
                }
            }

            // Order is fixed for callers: spinhash, pubpritab, mtdsrchash, funcaddrhash.
            ArrayList reta = new ArrayList();
            reta.Add(spinhash);
            reta.Add(pubpritab);
            reta.Add(mtdsrchash);
            reta.Add(funcaddrhash);
            return (reta);
        }
        #endregion

        #region scrape Source Functions
        private string catSpinSrc(string[]  sa, int[] ndx, string[]sfa)
        {
            int lim = sa.Length-1;
            /* skip over separator lines */
            while (sa[ndx[0]].IndexOf("'---") >= 0)
            {
                ndx[0]++;
            }
            string s = "", s2;
            try
            {
                while (ndx[0] < lim && sa[ndx[0]].IndexOf("'---") < 0)
                {
                    s2 = sa[ndx[0]];
                    syncSourceLine(s2, sfa, ndx);
                    s += "\n" + sa[ndx[0]++].Trim('\n');
                    s2 = sa[ndx[0]];
                }
                // Each step checks the limit because separator runs can reach the end of the
                // lines.
                if (ndx[0] > lim) return s;
                ndx[0]++;
                if (sa[ndx[0]].IndexOf("'---") >= 0)
                {
                    if (ndx[0] > lim) return s;
                    while (sa[ndx[0]].IndexOf("'---") >= 0)
                    {
                        ndx[0]++;
                    }
                    syncSourceLine(sa[ndx[0]], sfa, ndx);
                    s += "\n" + sa[ndx[0]].Trim('\n');
                    ndx[0]++;
                    if (ndx[0] > lim) return s;
                }
                if (ndx[0] > lim) return s;
                while (sa[ndx[0]].IndexOf("'---") >= 0)
                {
                    ndx[0]++;
                }
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.Message + " : " + e.StackTrace);
            }
            return s;
        }

        private string catAsmSrc(string asmsrc, string[] sa, int[] ndx, string obj, int spinline, 
            string method, Hashtable linehash, string spinsrc)
        {
            int lim = sa.Length-1;
            string s = "";
            string asmline="";
            int i;
            // Gathers the run of "Addr : " lines into one CRLF-joined block.
            while (ndx[0] < lim && sa[ndx[0]].IndexOf("Addr : ") >= 0)
            {
                string[] sas = sa[ndx[0]].Split(':');
                asmline = sas[1].Trim();
                if (sasmhash[asmline] != null)
                {
                    sasmhash[asmline] = obj + linosep + spinline + objmsep + method;
                }
                s += sa[ndx[0]++].Substring("Addr : ".Length).Trim() + "\r\n";
            }
            if (ndx[0] < lim)
            {
                // A quoted string after the code means its data lines follow; they are skipped to
                // the next rule.
                if (sa[ndx[0] + 1].IndexOf(" \"") > 0)
                {
                    for (i = ndx[0] + 1; i < lim && sa[i].IndexOf("|===") < 0; i = ++ndx[0]);
                }
                if (sa[ndx[0]].IndexOf("|===") >= 0) ndx[0]++;
            }

            // Steps back one line since the caller's loop adds one.
            ndx[0]--;
            return(s);
        }

        /* move the source index ndx[1] to the line of the source
         * that matches the given line
         */
        private int syncSourceLine(string line, string[] sa, int[] ndx)
        {
            int i;
            string s = "";
            line = line.Trim('\n');
            int collndx = line.IndexOf(":");
            int lim = ndx[1];
            // Throws on lines shorter than four characters, and the caller gets it.
            string linelin = line.Trim('\n').Substring(0, 4);
            try
            {
                // A line starting with a nonzero hex value is an address line, so the source index
                // is not moved.
                if (linelin.ToUpper()[0] != ' ' && linelin.ToUpper()[0] != 'P'
                                && (linelin != null && System.Convert.ToInt32(linelin, 16) != 0))
                {
                    return (ndx[1]);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message + " : " + e.StackTrace);
            }
            do
            {
                if (collndx >= 0 && line.IndexOf(":=") != collndx
                    && line.ToUpper().IndexOf(pubs) < 0
                    && line.ToUpper().IndexOf(pris) < 0
                    && ndx[1] < sa.Length)
                {
                    // Plain labels move the source index back to just before the closest "case"
                    // line.
                    for (i = ndx[1]; i >= 0; i--)
                    {
                        string ss2 = sa[i].ToLower().Trim('\n').TrimStart();
                        int aph = ss2.IndexOf("case");
                        if (aph == 0)
                        {
                            i--;
                            ndx[1] = i;
                            lim = i;
                            break;
                        }
                    }
                    if (i < 1)
                    {
                        ndx[1] = lim;
                        break;
                    }
                }
                else lim = 0;

                for (i = ndx[1]; i < sa.Length; i++)
                {
                    s = sa[i];
                    if (s.IndexOf(line) >= 0)
                    {

                        break;
                    }
                }
                ndx[1] = i;
                // Not found restores the saved position.
                if (i >= sa.Length)
                {
                    ndx[1] = lim;
                }
            } while (i > 2 && i >= sa.Length);
            if (i >= sa.Length)
            {
                System.Console.WriteLine(i);
            }
            return (ndx[1]);
        }
        /* scrapeAllSasm returns a hashtable of the "Addr : " lines
         * of the .bst file keyed by their address
         */
        public Hashtable scrapeAllSasm(string asrc)
        {
             sasmhash = new Hashtable();
            string s2 = "";
           string[] msga2 = asrc.Split('\r');
            foreach (string s in msga2)
            {
                string s5 = s.Trim('\n');
                if (s5.IndexOf("Addr : ") >= 0)
                {
                    try
                    {
                        // Addresses are the four characters after "Addr : "; blank, comment or
                        // zero ones are left out.
                        s2 = s5.Substring(7, 4);
                        if (s2[0] != ' ' && s2[0] != '\'' && System.Convert.ToInt32(s2, 16) != 0)
                        {

                            s5 = s5.Substring(7);
                            // A repeated address keeps its first line.
                            if (sasmhash[s2] == null)
                            {
                                sasmhash.Add(s2, s5);
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        System.Console.WriteLine(e.Message + " : " + e.StackTrace);
                    }
                }
            }
            return (sasmhash);
        }

        public Hashtable scrapeAllPasm(string asrc)
        {
            pasmhash = new Hashtable();

            string[] msga = asrc.Split('\r');
            foreach (string s in msga)
            {
                string s5 = s.Trim('\n');
                // Assembly lines are taken as those with ") " after the first character.
                if (s5.IndexOf(") ") > 0)
                {
                    try
                    {
                        // The key is the first nine lowercase characters; shorter lines throw and
                        // are logged.
                        string s2 = s5.ToLower().Substring(0, 9);
                        if (s2[0] != ' ' && s2[0] != '\'')
                        {
                            if (pasmhash[s2] == null)
                            {
                                pasmhash.Add(s2, s5);
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        System.Console.WriteLine(e.Message + " : " + e.StackTrace);
                    }
                }
            }
            return (pasmhash);
        }
        #endregion
    }
}
