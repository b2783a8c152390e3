using System;
namespace PropellerDebug {
    partial class MainForm {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing ) {
            if ( disposing && ( components != null ) ) {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.closeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.debugToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.buildToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.debugToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.stepOverToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.stepInToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.stepOutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.continueToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.resetCOGToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pauseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.optionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.portToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.buildToolToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripBuildToolOptions = new System.Windows.Forms.ToolStripTextBox();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.userHelpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.sbCarry = new System.Windows.Forms.ToolStripStatusLabel();
            this.sbZero = new System.Windows.Forms.ToolStripStatusLabel();
            this.sbSeparator = new System.Windows.Forms.ToolStripStatusLabel();
            this.sbCogTaskLabelName = new System.Windows.Forms.ToolStripStatusLabel();
            this.sbCogTask = new System.Windows.Forms.ToolStripStatusLabel();
            this.progressBar = new System.Windows.Forms.ToolStripProgressBar();
            this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
            this.split = new System.Windows.Forms.SplitContainer();
            this.dPanel = new System.Windows.Forms.Panel();
            this.tabs = new System.Windows.Forms.TabControl();
            this.tabConsole = new System.Windows.Forms.TabPage();
            this.textBoxConsole = new System.Windows.Forms.TextBox();
            this.tabStatus = new System.Windows.Forms.TabPage();
            this.textBoxStatus = new System.Windows.Forms.TextBox();
            this.toolStripDebug = new System.Windows.Forms.ToolStrip();
            this.toolStripDebugBuild = new System.Windows.Forms.ToolStripButton();
            this.toolStripDebugDownload = new System.Windows.Forms.ToolStripButton();
            this.toolStripDebugStepIn = new System.Windows.Forms.ToolStripButton();
            this.toolStripDebugStepOver = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonContinue = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonPause = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonReset = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabelTasks = new System.Windows.Forms.ToolStripLabel();
            this.toolStripButtonTask0 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonTask1 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonTask2 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonTask3 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonTask4 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonTask5 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonTask6 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonTask7 = new System.Windows.Forms.ToolStripButton();
            this.name = new System.Windows.Forms.ColumnHeader();
            this.value = new System.Windows.Forms.ColumnHeader();
            this.menuStrip1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.toolStripContainer1.ContentPanel.SuspendLayout();
            this.toolStripContainer1.TopToolStripPanel.SuspendLayout();
            this.toolStripContainer1.SuspendLayout();
            this.split.Panel1.SuspendLayout();
            this.split.Panel2.SuspendLayout();
            this.split.SuspendLayout();
            this.tabs.SuspendLayout();
            this.tabConsole.SuspendLayout();
            this.tabStatus.SuspendLayout();
            this.toolStripDebug.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.debugToolStripMenuItem,
            this.optionsToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(784, 24);
            this.menuStrip1.TabIndex = 1;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openToolStripMenuItem,
            this.closeToolStripMenuItem,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this.fileToolStripMenuItem.Text = "File";
            // 
            // openToolStripMenuItem
            // 
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            this.openToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
            this.openToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
            this.openToolStripMenuItem.Text = "Open";
            this.openToolStripMenuItem.Click += new System.EventHandler(this.openToolStripMenuItem_Click);
            // 
            // closeToolStripMenuItem
            // 
            this.closeToolStripMenuItem.Enabled = false;
            this.closeToolStripMenuItem.Name = "closeToolStripMenuItem";
            this.closeToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
            this.closeToolStripMenuItem.Text = "Close";
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
            this.exitToolStripMenuItem.Text = "Exit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // debugToolStripMenuItem
            // 
            this.debugToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.buildToolStripMenuItem,
            this.debugToolStripMenuItem1,
            this.stepOverToolStripMenuItem,
            this.stepInToolStripMenuItem,
            this.stepOutToolStripMenuItem,
            this.continueToolStripMenuItem,
            this.resetCOGToolStripMenuItem,
            this.pauseToolStripMenuItem});
            this.debugToolStripMenuItem.Name = "debugToolStripMenuItem";
            this.debugToolStripMenuItem.Size = new System.Drawing.Size(54, 20);
            this.debugToolStripMenuItem.Text = "Debug";
            // 
            // buildToolStripMenuItem
            // 
            this.buildToolStripMenuItem.Name = "buildToolStripMenuItem";
            this.buildToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F6;
            this.buildToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
            this.buildToolStripMenuItem.Text = "Build";
            this.buildToolStripMenuItem.ToolTipText = "Build Only";
            this.buildToolStripMenuItem.Click += new System.EventHandler(this.buildToolStripMenuItem_Click);
            // 
            // debugToolStripMenuItem1
            // 
            this.debugToolStripMenuItem1.Name = "debugToolStripMenuItem1";
            this.debugToolStripMenuItem1.ShortcutKeys = System.Windows.Forms.Keys.F5;
            this.debugToolStripMenuItem1.Size = new System.Drawing.Size(160, 22);
            this.debugToolStripMenuItem1.Text = "Debug";
            this.debugToolStripMenuItem1.ToolTipText = "Download & Step";
            this.debugToolStripMenuItem1.Click += new System.EventHandler(this.debugToolStripMenuItem1_Click);
            // 
            // stepOverToolStripMenuItem
            // 
            this.stepOverToolStripMenuItem.Name = "stepOverToolStripMenuItem";
            this.stepOverToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F10;
            this.stepOverToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
            this.stepOverToolStripMenuItem.Text = "Step Over";
            this.stepOverToolStripMenuItem.ToolTipText = "Step Over Call";
            this.stepOverToolStripMenuItem.Click += new System.EventHandler(this.stepOverToolStripMenuItem_Click);
            // 
            // stepInToolStripMenuItem
            // 
            this.stepInToolStripMenuItem.Name = "stepInToolStripMenuItem";
            this.stepInToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F11;
            this.stepInToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
            this.stepInToolStripMenuItem.Text = "Step";
            this.stepInToolStripMenuItem.Click += new System.EventHandler(this.stepInToolStripMenuItem_Click);
            // 
            // stepOutToolStripMenuItem
            // 
            this.stepOutToolStripMenuItem.Enabled = false;
            this.stepOutToolStripMenuItem.Name = "stepOutToolStripMenuItem";
            this.stepOutToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.F | System.Windows.Forms.Keys.Control)));
            this.stepOutToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
            this.stepOutToolStripMenuItem.Text = "Step Out";
            this.stepOutToolStripMenuItem.Visible = false;
            // 
            // continueToolStripMenuItem
            // 
            this.continueToolStripMenuItem.Name = "continueToolStripMenuItem";
            this.continueToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F8;
            this.continueToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
            this.continueToolStripMenuItem.Text = "Continue";
            this.continueToolStripMenuItem.ToolTipText = "Continue COG Until Break";
            this.continueToolStripMenuItem.Click += new System.EventHandler(this.continueToolStripMenuItem_Click);
            // 
            // resetCOGToolStripMenuItem
            // 
            this.resetCOGToolStripMenuItem.Enabled = false;
            this.resetCOGToolStripMenuItem.Name = "resetCOGToolStripMenuItem";
            this.resetCOGToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
            this.resetCOGToolStripMenuItem.Text = "Reset COG";
            this.resetCOGToolStripMenuItem.Visible = false;
            this.resetCOGToolStripMenuItem.Click += new System.EventHandler(this.resetCOGToolStripMenuItem_Click);
            // 
            // pauseToolStripMenuItem
            // 
            this.pauseToolStripMenuItem.Name = "pauseToolStripMenuItem";
            this.pauseToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
            this.pauseToolStripMenuItem.Text = "Pause/ShowPC";
            this.pauseToolStripMenuItem.Click += new System.EventHandler(this.pauseToolStripMenuItem_Click);
            // 
            // optionsToolStripMenuItem
            // 
            this.optionsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.portToolStripMenuItem,
            this.buildToolToolStripMenuItem});
            this.optionsToolStripMenuItem.Name = "optionsToolStripMenuItem";
            this.optionsToolStripMenuItem.Size = new System.Drawing.Size(61, 20);
            this.optionsToolStripMenuItem.Text = "Options";
            // 
            // portToolStripMenuItem
            // 
            this.portToolStripMenuItem.Name = "portToolStripMenuItem";
            this.portToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.portToolStripMenuItem.Text = "ComPort";
            this.portToolStripMenuItem.Click += new System.EventHandler(this.portToolStripMenuItem_Click);
            // 
            // buildToolToolStripMenuItem
            // 
            this.buildToolToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripBuildToolOptions});
            this.buildToolToolStripMenuItem.Name = "buildToolToolStripMenuItem";
            this.buildToolToolStripMenuItem.Size = new System.Drawing.Size(102, 22);
            this.buildToolToolStripMenuItem.Text = "BSTC";
            this.buildToolToolStripMenuItem.ToolTipText = "Build Tool Options";
            // 
            // toolStripBuildToolOptions
            // 
            this.toolStripBuildToolOptions.Name = "toolStripBuildToolOptions";
            this.toolStripBuildToolOptions.Size = new System.Drawing.Size(100, 23);
            this.toolStripBuildToolOptions.Text = "-p0 -f";
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.userHelpToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.helpToolStripMenuItem.Text = "Help";
            // 
            // userHelpToolStripMenuItem
            // 
            this.userHelpToolStripMenuItem.Name = "userHelpToolStripMenuItem";
            this.userHelpToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.userHelpToolStripMenuItem.Text = "User Guide";
            this.userHelpToolStripMenuItem.Click += new System.EventHandler(this.userHelpToolStripMenuItem_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.sbCarry,
            this.sbZero,
            this.sbSeparator,
            this.sbCogTaskLabelName,
            this.sbCogTask,
            this.progressBar});
            this.statusStrip1.Location = new System.Drawing.Point(0, 392);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(784, 22);
            this.statusStrip1.TabIndex = 3;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // sbCarry
            // 
            this.sbCarry.AutoSize = false;
            this.sbCarry.Name = "sbCarry";
            this.sbCarry.Size = new System.Drawing.Size(50, 17);
            this.sbCarry.Text = "Carry 0";
            // 
            // sbZero
            // 
            this.sbZero.AutoSize = false;
            this.sbZero.Name = "sbZero";
            this.sbZero.Size = new System.Drawing.Size(50, 17);
            this.sbZero.Text = "Zero 0";
            // 
            // sbSeparator
            // 
            this.sbSeparator.Margin = new System.Windows.Forms.Padding(1);
            this.sbSeparator.Name = "sbSeparator";
            this.sbSeparator.Size = new System.Drawing.Size(10, 20);
            this.sbSeparator.Text = "|";
            // 
            // sbCogTaskLabelName
            // 
            this.sbCogTaskLabelName.Name = "sbCogTaskLabelName";
            this.sbCogTaskLabelName.Size = new System.Drawing.Size(56, 17);
            this.sbCogTaskLabelName.Text = "Cog Task";
            this.sbCogTaskLabelName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // sbCogTask
            // 
            this.sbCogTask.Name = "sbCogTask";
            this.sbCogTask.Size = new System.Drawing.Size(13, 17);
            this.sbCogTask.Text = "0";
            this.sbCogTask.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // progressBar
            // 
            this.progressBar.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.progressBar.Name = "progressBar";
            this.progressBar.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.progressBar.Size = new System.Drawing.Size(100, 16);
            // 
            // toolStripContainer1
            // 
            this.toolStripContainer1.BottomToolStripPanelVisible = false;
            // 
            // toolStripContainer1.ContentPanel
            // 
            this.toolStripContainer1.ContentPanel.Controls.Add(this.split);
            this.toolStripContainer1.ContentPanel.Size = new System.Drawing.Size(784, 343);
            this.toolStripContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStripContainer1.LeftToolStripPanelVisible = false;
            this.toolStripContainer1.Location = new System.Drawing.Point(0, 24);
            this.toolStripContainer1.Name = "toolStripContainer1";
            this.toolStripContainer1.RightToolStripPanelVisible = false;
            this.toolStripContainer1.Size = new System.Drawing.Size(784, 368);
            this.toolStripContainer1.TabIndex = 5;
            this.toolStripContainer1.Text = "toolStripContainer1";
            // 
            // toolStripContainer1.TopToolStripPanel
            // 
            this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.toolStripDebug);
            // 
            // split
            // 
            this.split.BackColor = System.Drawing.SystemColors.ControlLight;
            this.split.Dock = System.Windows.Forms.DockStyle.Fill;
            this.split.Location = new System.Drawing.Point(0, 0);
            this.split.Margin = new System.Windows.Forms.Padding(5);
            this.split.Name = "split";
            this.split.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // split.Panel1
            // 
            this.split.Panel1.Controls.Add(this.dPanel);
            // 
            // split.Panel2
            // 
            this.split.Panel2.Controls.Add(this.tabs);
            this.split.Size = new System.Drawing.Size(784, 343);
            this.split.SplitterDistance = 245;
            this.split.TabIndex = 7;
            // 
            // dPanel
            // 
            this.dPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dPanel.Location = new System.Drawing.Point(0, 0);
            this.dPanel.Name = "dPanel";
            this.dPanel.Size = new System.Drawing.Size(784, 245);
            this.dPanel.TabIndex = 3;
            // 
            // tabs
            // 
            this.tabs.Controls.Add(this.tabConsole);
            this.tabs.Controls.Add(this.tabStatus);
            this.tabs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabs.Location = new System.Drawing.Point(0, 0);
            this.tabs.Name = "tabs";
            this.tabs.SelectedIndex = 0;
            this.tabs.Size = new System.Drawing.Size(784, 94);
            this.tabs.TabIndex = 0;
            // 
            // tabConsole
            // 
            this.tabConsole.Controls.Add(this.textBoxConsole);
            this.tabConsole.Location = new System.Drawing.Point(4, 22);
            this.tabConsole.Name = "tabConsole";
            this.tabConsole.Padding = new System.Windows.Forms.Padding(3);
            this.tabConsole.Size = new System.Drawing.Size(776, 68);
            this.tabConsole.TabIndex = 0;
            this.tabConsole.Text = "Console";
            this.tabConsole.UseVisualStyleBackColor = true;
            // 
            // textBoxConsole
            // 
            this.textBoxConsole.AcceptsReturn = true;
            this.textBoxConsole.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxConsole.Font = new System.Drawing.Font("Lucida Console", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxConsole.Location = new System.Drawing.Point(3, 3);
            this.textBoxConsole.Multiline = true;
            this.textBoxConsole.Name = "textBoxConsole";
            this.textBoxConsole.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBoxConsole.Size = new System.Drawing.Size(770, 62);
            this.textBoxConsole.TabIndex = 0;
            this.textBoxConsole.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxConsole_KeyPress);
            // 
            // tabStatus
            // 
            this.tabStatus.Controls.Add(this.textBoxStatus);
            this.tabStatus.Location = new System.Drawing.Point(4, 22);
            this.tabStatus.Name = "tabStatus";
            this.tabStatus.Padding = new System.Windows.Forms.Padding(3);
            this.tabStatus.Size = new System.Drawing.Size(776, 68);
            this.tabStatus.TabIndex = 1;
            this.tabStatus.Text = "Status";
            this.tabStatus.UseVisualStyleBackColor = true;
            // 
            // textBoxStatus
            // 
            this.textBoxStatus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxStatus.Font = new System.Drawing.Font("Lucida Console", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxStatus.Location = new System.Drawing.Point(3, 3);
            this.textBoxStatus.Multiline = true;
            this.textBoxStatus.Name = "textBoxStatus";
            this.textBoxStatus.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBoxStatus.Size = new System.Drawing.Size(770, 62);
            this.textBoxStatus.TabIndex = 1;
            // 
            // toolStripDebug
            // 
            this.toolStripDebug.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStripDebug.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripDebugBuild,
            this.toolStripDebugDownload,
            this.toolStripDebugStepIn,
            this.toolStripDebugStepOver,
            this.toolStripButtonContinue,
            this.toolStripButtonPause,
            this.toolStripButtonReset,
            this.toolStripSeparator1,
            this.toolStripLabelTasks,
            this.toolStripButtonTask0,
            this.toolStripButtonTask1,
            this.toolStripButtonTask2,
            this.toolStripButtonTask3,
            this.toolStripButtonTask4,
            this.toolStripButtonTask5,
            this.toolStripButtonTask6,
            this.toolStripButtonTask7});
            this.toolStripDebug.Location = new System.Drawing.Point(3, 0);
            this.toolStripDebug.Name = "toolStripDebug";
            this.toolStripDebug.Size = new System.Drawing.Size(408, 25);
            this.toolStripDebug.TabIndex = 0;
            // 
            // toolStripDebugBuild
            // 
            this.toolStripDebugBuild.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripDebugBuild.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDebugBuild.Image")));
            this.toolStripDebugBuild.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDebugBuild.Name = "toolStripDebugBuild";
            this.toolStripDebugBuild.Size = new System.Drawing.Size(23, 22);
            this.toolStripDebugBuild.Text = "Build F6";
            this.toolStripDebugBuild.Click += new System.EventHandler(this.buildToolStripMenuItem_Click);
            // 
            // toolStripDebugDownload
            // 
            this.toolStripDebugDownload.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripDebugDownload.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDebugDownload.Image")));
            this.toolStripDebugDownload.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDebugDownload.Name = "toolStripDebugDownload";
            this.toolStripDebugDownload.Size = new System.Drawing.Size(23, 22);
            this.toolStripDebugDownload.Text = "Debug F5";
            this.toolStripDebugDownload.Click += new System.EventHandler(this.debugToolStripMenuItem1_Click);
            // 
            // toolStripDebugStepIn
            // 
            this.toolStripDebugStepIn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripDebugStepIn.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDebugStepIn.Image")));
            this.toolStripDebugStepIn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDebugStepIn.Name = "toolStripDebugStepIn";
            this.toolStripDebugStepIn.Size = new System.Drawing.Size(23, 22);
            this.toolStripDebugStepIn.Text = "Step-In F11";
            this.toolStripDebugStepIn.Click += new System.EventHandler(this.stepInToolStripMenuItem_Click);
            // 
            // toolStripDebugStepOver
            // 
            this.toolStripDebugStepOver.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripDebugStepOver.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDebugStepOver.Image")));
            this.toolStripDebugStepOver.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDebugStepOver.Name = "toolStripDebugStepOver";
            this.toolStripDebugStepOver.Size = new System.Drawing.Size(23, 22);
            this.toolStripDebugStepOver.Text = "Step-Over F10";
            this.toolStripDebugStepOver.Click += new System.EventHandler(this.stepOverToolStripMenuItem_Click);
            // 
            // toolStripButtonContinue
            // 
            this.toolStripButtonContinue.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonContinue.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonContinue.Image")));
            this.toolStripButtonContinue.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonContinue.Name = "toolStripButtonContinue";
            this.toolStripButtonContinue.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonContinue.Text = "Continue F8";
            this.toolStripButtonContinue.Click += new System.EventHandler(this.continueToolStripMenuItem_Click);
            // 
            // toolStripButtonPause
            // 
            this.toolStripButtonPause.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonPause.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonPause.Image")));
            this.toolStripButtonPause.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonPause.Name = "toolStripButtonPause";
            this.toolStripButtonPause.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonPause.Text = "Pause/ShowPC";
            this.toolStripButtonPause.Click += new System.EventHandler(this.pauseToolStripMenuItem_Click);
            // 
            // toolStripButtonReset
            // 
            this.toolStripButtonReset.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonReset.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonReset.Image")));
            this.toolStripButtonReset.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonReset.Name = "toolStripButtonReset";
            this.toolStripButtonReset.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonReset.Text = "Reset";
            this.toolStripButtonReset.Visible = false;
            this.toolStripButtonReset.Click += new System.EventHandler(this.resetCOGToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripLabelTasks
            // 
            this.toolStripLabelTasks.Name = "toolStripLabelTasks";
            this.toolStripLabelTasks.Size = new System.Drawing.Size(68, 22);
            this.toolStripLabelTasks.Text = "Task Select:";
            this.toolStripLabelTasks.ToolTipText = "Running task names are highlighted in green.";
            // 
            // toolStripButtonTask0
            // 
            this.toolStripButtonTask0.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonTask0.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonTask0.Name = "toolStripButtonTask0";
            this.toolStripButtonTask0.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonTask0.Text = "0";
            this.toolStripButtonTask0.Click += new System.EventHandler(this.toolStripButtonTask0_Click);
            // 
            // toolStripButtonTask1
            // 
            this.toolStripButtonTask1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonTask1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonTask1.Image")));
            this.toolStripButtonTask1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonTask1.Name = "toolStripButtonTask1";
            this.toolStripButtonTask1.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonTask1.Text = "1";
            this.toolStripButtonTask1.Click += new System.EventHandler(this.toolStripButtonTask1_Click);
            // 
            // toolStripButtonTask2
            // 
            this.toolStripButtonTask2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonTask2.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonTask2.Image")));
            this.toolStripButtonTask2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonTask2.Name = "toolStripButtonTask2";
            this.toolStripButtonTask2.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonTask2.Text = "2";
            this.toolStripButtonTask2.Click += new System.EventHandler(this.toolStripButtonTask2_Click);
            // 
            // toolStripButtonTask3
            // 
            this.toolStripButtonTask3.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonTask3.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonTask3.Image")));
            this.toolStripButtonTask3.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonTask3.Name = "toolStripButtonTask3";
            this.toolStripButtonTask3.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonTask3.Text = "3";
            this.toolStripButtonTask3.Click += new System.EventHandler(this.toolStripButtonTask3_Click);
            // 
            // toolStripButtonTask4
            // 
            this.toolStripButtonTask4.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonTask4.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonTask4.Image")));
            this.toolStripButtonTask4.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonTask4.Name = "toolStripButtonTask4";
            this.toolStripButtonTask4.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonTask4.Text = "4";
            this.toolStripButtonTask4.Click += new System.EventHandler(this.toolStripButtonTask4_Click);
            // 
            // toolStripButtonTask5
            // 
            this.toolStripButtonTask5.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonTask5.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonTask5.Image")));
            this.toolStripButtonTask5.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonTask5.Name = "toolStripButtonTask5";
            this.toolStripButtonTask5.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonTask5.Text = "5";
            this.toolStripButtonTask5.Click += new System.EventHandler(this.toolStripButtonTask5_Click);
            // 
            // toolStripButtonTask6
            // 
            this.toolStripButtonTask6.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonTask6.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonTask6.Image")));
            this.toolStripButtonTask6.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonTask6.Name = "toolStripButtonTask6";
            this.toolStripButtonTask6.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonTask6.Text = "6";
            this.toolStripButtonTask6.Click += new System.EventHandler(this.toolStripButtonTask6_Click);
            // 
            // toolStripButtonTask7
            // 
            this.toolStripButtonTask7.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonTask7.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonTask7.Image")));
            this.toolStripButtonTask7.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonTask7.Name = "toolStripButtonTask7";
            this.toolStripButtonTask7.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonTask7.Text = "7";
            this.toolStripButtonTask7.Click += new System.EventHandler(this.toolStripButtonTask7_Click);
            // 
            // name
            // 
            this.name.DisplayIndex = 0;
            this.name.Text = "Name";
            // 
            // value
            // 
            this.value.DisplayIndex = 1;
            this.value.Text = "Value";
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(784, 414);
            this.Controls.Add(this.toolStripContainer1);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "MainForm";
            this.Text = "Debugger";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.MainForm_Paint);
            this.Resize += new System.EventHandler(this.MainForm_Resize);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.toolStripContainer1.ContentPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.PerformLayout();
            this.toolStripContainer1.ResumeLayout(false);
            this.toolStripContainer1.PerformLayout();
            this.split.Panel1.ResumeLayout(false);
            this.split.Panel2.ResumeLayout(false);
            this.split.ResumeLayout(false);
            this.tabs.ResumeLayout(false);
            this.tabConsole.ResumeLayout(false);
            this.tabConsole.PerformLayout();
            this.tabStatus.ResumeLayout(false);
            this.tabStatus.PerformLayout();
            this.toolStripDebug.ResumeLayout(false);
            this.toolStripDebug.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
       
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem closeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem optionsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem debugToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem buildToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem stepInToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem stepOverToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem stepOutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem continueToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem portToolStripMenuItem;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.ToolStripMenuItem buildToolToolStripMenuItem;
        private System.Windows.Forms.ToolStripTextBox toolStripBuildToolOptions;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripMenuItem debugToolStripMenuItem1;
        private System.Windows.Forms.ToolStripStatusLabel sbCogTaskLabelName;
        private System.Windows.Forms.ToolStripStatusLabel sbCogTask;
        private System.Windows.Forms.ToolStripProgressBar progressBar;
        private System.Windows.Forms.ToolStripContainer toolStripContainer1;
        private System.Windows.Forms.ToolStrip toolStripDebug;
        private System.Windows.Forms.ToolStripButton toolStripDebugBuild;
        private System.Windows.Forms.ToolStripButton toolStripDebugDownload;
        private System.Windows.Forms.ToolStripButton toolStripDebugStepIn;
        private System.Windows.Forms.ToolStripButton toolStripDebugStepOver;
        private System.Windows.Forms.ToolStripButton toolStripButtonContinue;
        private System.Windows.Forms.ToolStripButton toolStripButtonReset;
        private System.Windows.Forms.ToolStripMenuItem resetCOGToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton toolStripButtonPause;
        private System.Windows.Forms.ToolStripMenuItem pauseToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton toolStripButtonTask0;
        private System.Windows.Forms.ToolStripButton toolStripButtonTask1;
        private System.Windows.Forms.ToolStripButton toolStripButtonTask7;
        private System.Windows.Forms.ToolStripLabel toolStripLabelTasks;
        private System.Windows.Forms.ToolStripButton toolStripButtonTask2;
        private System.Windows.Forms.ToolStripButton toolStripButtonTask3;
        private System.Windows.Forms.ToolStripButton toolStripButtonTask4;
        private System.Windows.Forms.ToolStripButton toolStripButtonTask5;
        private System.Windows.Forms.ToolStripButton toolStripButtonTask6;
        private System.Windows.Forms.ToolStripStatusLabel sbCarry;
        private System.Windows.Forms.ToolStripStatusLabel sbZero;
        private System.Windows.Forms.ToolStripStatusLabel sbSeparator;
        private System.Windows.Forms.ColumnHeader name;
        private System.Windows.Forms.ColumnHeader value;
        private System.Windows.Forms.SplitContainer split;
        private System.Windows.Forms.Panel dPanel;
        private System.Windows.Forms.TabControl tabs;
        private System.Windows.Forms.TabPage tabConsole;
        private System.Windows.Forms.TextBox textBoxConsole;
        private System.Windows.Forms.TabPage tabStatus;
        private System.Windows.Forms.TextBox textBoxStatus;
        private System.Windows.Forms.ToolStripMenuItem userHelpToolStripMenuItem;
    }
}
