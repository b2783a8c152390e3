/*
 * Shows a fixed user guide in a window: the constructor builds the designer controls, then fills
 * the single rich text box with one block of guide text. The designer half of the class creates
 * that box, docks it to fill the whole 582 by 345 client area, and gives it a monospaced font. The
 * text therefore stays column-aligned and resizes with the window. No other state is kept, and the
 * text never changes after construction.
 */
using System;
using System.Windows.Forms;

namespace PropellerDebug
{
    public partial class HelpForm : Form
    {
        /// <summary>
        /// Each new form gets its own copy of the guide text, and nothing in the form changes it
        /// afterward. Callers only need to construct the form and show it.
        /// </summary>
        public HelpForm()
        {
            // This call must come before the text assignment, because it creates the rich text box
            // and adds it to the form. Before this call the field is still null, so writing the
            // text first would throw a null reference exception.
            InitializeComponent();

            // The string goes through Text rather than Rtf, so it shows as literal characters and
            // is never parsed as rich text markup. It is a verbatim string, so its line breaks and
            // leading spaces appear exactly as written. The fixed-width font set by the designer
            // keeps the menu reference columns lined up.
            HelpRtf.Text = @"

    This tool was developed to make Multi-COG Propeller debugging with
    the BMADebugger package easier. No other PASM debugger has Multi-COG
    debugging features as of 2-2-2010.

    Any problems using the debugger should be sent to the Propeller forum.

    http://forums.parallax.com/forums/default.aspx?f=25


    Basic Operation:

    1. Edit your PASM to follow the example in BMADebugger_Demo.spin. Adding
    taskname for each task is a key step that must be followed. Other steps
    include adding the BMAUtility (bu) and FullDuplexSingleton (s) objects.

    Example:

    '------------------------ Begin Example -------------------------

    pub main | n
    {{
    This is the main debugger entry point.
    }}
      s.start(31,30,0,115200)       ' start the default serial interface
      bu.taskstart(@entry, @command, 0) ' add task 0
      bu.taskstart(@entry2,@command, 0) ' add task 1
      bu.start                      ' start multi cog task debugger
        
      repeat

    '------------------------ End Example -------------------------

    2. Use File->Open (Ctrl-O) to open the main spin file containing PASM
    startup code.

    3. Make sure your ComPort is set correctly with Options->Comport.

    4. Build the project (F6) and Debug (F5). After the progress bar stops,
    the GUI should highlight the first entry. If not, check the Status tab
    for errors. Repeat Build and/or Debug until success.

    5. All COGs start up in debug mode. You can switch to different COG
    tasks using the ToolBar task buttons.

    5.a.    If you want to debug a COG, you can set breakpoints by
    clicking on the space between the line number and the code line.
    A red circle should show at the breakpoint to indicate it is active.
    You can click the Contine (F8) ToolBar button and then Pause/ShowPC
    to see the current PC if the program has stopped.

    5.b.    If you want to debug only one COG while others run, you can
    Continue (F8) the COG tasks. When the tasks have started, the task
    names are highlighted green.

    5.c.    If you want to set breakpoints for different COGs, you can
    do that before clicking Continue. Any time you expect a COG to stop
    after continue, click the Pause/ShowPC toolbar button to check the
    current instruction.

    6.  The Step Over (F10) button lets you step through code and will
    transparently execute any CALL routines.

    7.  The Step (F10) button lets you step all PASM instructions.

    8.  You can check the value of a COG variable by putting the mouse
    cursor over the variable name. Special registers can also be checked.

    9.  The Console tab lets you see all transactions between the GUI
    front end and the debugger running on the Propeller. The on-chip
    debugger has more powerful features such as hub fill/dump and
    animate a selected PASM line. The GUI provides a better source level
    debugging experience.



Menu/ToolBar Reference:

    File->Open  (Ctrl-O)    Open the main Spin file containing PASM startup.

    File->Exit              Exit the program.

    Debug->Build (F6)       Builds the Open Spin file and objects for debug.

    Debug->Debug (F5)       Downloads the Spin binary and stops at the first
                            PASM entry.

    Debug->Step Over (F10)  Steps through PASM code and over subroutine CALL
                            instructions.

    Debug->Step (F11)       Single steps PASM instructions including CALLs.

    Debug->Continue (F8)    Runs PASM to breakpoint (if any). Continue will
                            stop at a breakoint, but the Pause/ShowPC toolbar
                            button must be pressed to show the current line.
                                            ***IMPORTANT***
                            If no breakpoints, debugger loses COG control.

    Debug->Pause/ShowPC     Shows next instruction after Continue (F8)

    Options->ComPort        Set ComPort properties.

    Options->BSTC           Set extra BSTC parameters.

    Help->About             Show program information.

    Help->User Guide        Show this window.
";
        }
    }
}
