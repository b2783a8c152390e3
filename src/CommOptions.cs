/*
 * Provides a dialog for choosing serial port settings and keeping them in the registry through
 * MyRegistry. The constructor fills the lists with the available port names and fixed values,
 * picks defaults, then applies any stored strings. The port is stored by name; speed, data bits,
 * parity and stop bits are stored as list indices; echo and flow are stored as the numeric codes
 * of the constants. The Ok handler writes the same seven values back and hides the form. The
 * instance therefore keeps its selections for the getters, which turn them into a settings string,
 * numbers or System.IO.Ports enum values.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO.Ports;
using System.Linq;
using System.Windows.Forms;
	
namespace PropellerDebug
{
	public class CommOptions : System.Windows.Forms.Form
	{
		/// <summary>
		/// ///////////////////////////////////////////////////////
		/// These are the communications options dialog
		/// for serial communications.
		/// ///////////////////////////////////////////////////////
		/// </summary>
		/// 
		public const int ECHO_OFF=0;
		public const int ECHO_ON=1;
		/// <summary>
		/// The echo and flow codes are the values that get stored. Both the constructor's switches
		/// and butok_Click use them, so changing a value maps saved settings to a different radio
		/// button.
		/// </summary>
		public const int FLOW_NONE = 0;
		public const int FLOW_XON_XOFF=1;
		public const int FLOW_RTS_CTS=2;
		public const int FLOW_XON_RTS=3;

		private System.IO.Ports.SerialPort comm;
		private System.Windows.Forms.GroupBox gbCommOpts;
		private System.Windows.Forms.Button butok;
		private System.Windows.Forms.Label lcp;
		private System.Windows.Forms.ComboBox cbPort;
		private System.Windows.Forms.GroupBox gbspeed;
		private System.Windows.Forms.ComboBox cbSpeed;
		private System.Windows.Forms.GroupBox gbEcho;
		private System.Windows.Forms.GroupBox gbCnnPrefs;
		private System.Windows.Forms.GroupBox gbFlow;
		private System.Windows.Forms.Label ldatabits;
		private System.Windows.Forms.Label lparity;
		private System.Windows.Forms.Label lstopbits;
		private System.Windows.Forms.ComboBox cbDataBits;
		private System.Windows.Forms.ComboBox cbParity;
		private System.Windows.Forms.ComboBox cbStopBits;
		private System.Windows.Forms.RadioButton rbFlowNone;
		private System.Windows.Forms.RadioButton rbXonXoff;
		private System.Windows.Forms.RadioButton rbRtsCts;
		private System.Windows.Forms.RadioButton rbXonRts;
		private System.Windows.Forms.RadioButton rbEchoOff;
		private System.Windows.Forms.RadioButton rbEchoOn;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Registry value names shared by the constructor and butok_Click.
		/// </summary>
		public string CommPortStr = "CommPort";
		public string BaudRateStr = "BaudRate";
		public string ParityStr = "Parity";
		public string StopBitsStr = "StopBits";
		public string DataBitsStr = "DataBits";
		public string EchoStr = "Echo";
		public string FlowCtrlStr = "FlowCtrl";

		public CommOptions()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			//
			// list of COM Ports
			//

			string[] portNames = SerialPort.GetPortNames();
			

			// Port names are gathered once here, so ports attached later are not listed until a
			// new dialog is built.
			foreach (string p in portNames)
			{

				this.cbPort.Items.Add(p);
			}

			if (cbPort.Items.Count > 0)
				cbPort.SelectedIndex = 0;	// init to first port


			//
			// list of baud rates
			//
			
			cbSpeed.Items.Add("110");
			cbSpeed.Items.Add("300");
			cbSpeed.Items.Add("600");
			cbSpeed.Items.Add("1200");
			cbSpeed.Items.Add("2400");
			cbSpeed.Items.Add("4800");
			cbSpeed.Items.Add("9600");         
			cbSpeed.Items.Add("14400");
			cbSpeed.Items.Add("19200");
			cbSpeed.Items.Add("28800");
			cbSpeed.Items.Add("38400");
			cbSpeed.Items.Add("56000");
			cbSpeed.Items.Add("57600");
			cbSpeed.Items.Add("115200");
			cbSpeed.Items.Add("128000");
			cbSpeed.Items.Add("256000");
			// Speed, data bits, parity and stop bits are saved as list indices, so reordering or
			// inserting items changes what stored settings select.
			cbSpeed.SelectedIndex = 6;	// init to 9600

			//
			// list of number of data bits
			//

			cbDataBits.Items.Add("4");
			cbDataBits.Items.Add("5");
			cbDataBits.Items.Add("6");
			cbDataBits.Items.Add("7");
			cbDataBits.Items.Add("8");

			cbDataBits.SelectedIndex = 4;	// init to 8

			
			//
			// list of parity values
			//
			cbParity.Items.Add("Even");
			cbParity.Items.Add("Odd");
			cbParity.Items.Add("None");
			cbParity.Items.Add("Mark");
			cbParity.Items.Add("Space");

			// The parity texts must stay equal to Parity member names, since getParity parses
			// them. Their first letters also form the parity letter in getSettings.
			cbParity.SelectedIndex = 2;	// init to none

			//
			// list of stop bit values
			//

			cbStopBits.Items.Add("1");
			cbStopBits.Items.Add("1.5");
			cbStopBits.Items.Add("2");

			cbStopBits.SelectedIndex = 0;	// init to 1

			// suck values from registry

			MyRegistry reg = new MyRegistry();

			string port = reg.getString(CommPortStr);
			string speed = reg.getString(BaudRateStr);
			string parity = reg.getString(ParityStr);
			string stopBits = reg.getString(StopBitsStr);
			string dataBits = reg.getString(DataBitsStr);
			string echo = reg.getString(EchoStr);
			string flow = reg.getString(FlowCtrlStr);

			reg = null;

			try {
				// Each port is selected in turn until one matches. With ports COM1 and COM3, a
				// stored COM3 selects index 1, and an unlisted name leaves the last port selected.
				if (port.Length > 0) {
					int ctr = 0;
					foreach (string p in portNames) {
						this.cbPort.SelectedIndex = ctr;
		
						if (p.Equals(port))
						break;
						ctr++;
					}
				}
				if (speed.Length > 0) {
					// One try covers all the fields: a non-numeric or out-of-range stored value
					// throws here, and every later setting keeps its default.
					this.cbSpeed.SelectedIndex = int.Parse(speed);
				}
				if (dataBits.Length > 0) {
					this.cbDataBits.SelectedIndex = int.Parse(dataBits);
				}
				if (parity.Length > 0) {
					this.cbParity.SelectedIndex = int.Parse(parity);
				}
				if (stopBits.Length > 0) {
					this.cbStopBits.SelectedIndex = int.Parse(stopBits);
				}
				if (echo.Length > 0) {
					// Unknown codes fall to default and leave the button the designer checked.
					switch (int.Parse(echo)) {
						case ECHO_OFF:
							this.rbEchoOff.Checked = true;
							break;
						case ECHO_ON:
							rbEchoOn.Checked = true;
							break;
						default:
							break;
					}
				}
				if (flow.Length > 0) {
					switch (int.Parse(flow)) {
						case FLOW_NONE :
							this.rbFlowNone.Checked = true;
							break;
		
						case FLOW_XON_XOFF:
							this.rbXonXoff.Checked = true;
							break;
						case FLOW_RTS_CTS:
							this.rbRtsCts.Checked = true;
							break;
						case FLOW_XON_RTS:
							this.rbXonRts.Checked = true;
							break;
						default:
							break;
					}
				}
			}
			catch (Exception ex) {
				MessageBox.Show("COM Port Options: " + ex.Message + " : " + ex.StackTrace);
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.comm = new System.IO.Ports.SerialPort();
			this.gbCommOpts = new System.Windows.Forms.GroupBox();
			this.gbFlow = new System.Windows.Forms.GroupBox();
			this.rbXonRts = new System.Windows.Forms.RadioButton();
			this.rbRtsCts = new System.Windows.Forms.RadioButton();
			this.rbXonXoff = new System.Windows.Forms.RadioButton();
			this.rbFlowNone = new System.Windows.Forms.RadioButton();
			this.gbCnnPrefs = new System.Windows.Forms.GroupBox();
			this.cbStopBits = new System.Windows.Forms.ComboBox();
			this.cbParity = new System.Windows.Forms.ComboBox();
			this.cbDataBits = new System.Windows.Forms.ComboBox();
			this.lstopbits = new System.Windows.Forms.Label();
			this.lparity = new System.Windows.Forms.Label();
			this.ldatabits = new System.Windows.Forms.Label();
			this.gbEcho = new System.Windows.Forms.GroupBox();
			this.rbEchoOn = new System.Windows.Forms.RadioButton();
			this.rbEchoOff = new System.Windows.Forms.RadioButton();
			this.gbspeed = new System.Windows.Forms.GroupBox();
			this.cbSpeed = new System.Windows.Forms.ComboBox();
			this.cbPort = new System.Windows.Forms.ComboBox();
			this.lcp = new System.Windows.Forms.Label();
			this.butok = new System.Windows.Forms.Button();
			this.gbCommOpts.SuspendLayout();
			this.gbFlow.SuspendLayout();
			this.gbCnnPrefs.SuspendLayout();
			this.gbEcho.SuspendLayout();
			this.gbspeed.SuspendLayout();
			this.SuspendLayout();
			this.gbCommOpts.Controls.Add(this.gbFlow);
			this.gbCommOpts.Controls.Add(this.gbCnnPrefs);
			this.gbCommOpts.Controls.Add(this.gbEcho);
			this.gbCommOpts.Controls.Add(this.gbspeed);
			this.gbCommOpts.Controls.Add(this.cbPort);
			this.gbCommOpts.Controls.Add(this.lcp);
			this.gbCommOpts.Location = new System.Drawing.Point(8, 8);
			this.gbCommOpts.Name = "gbCommOpts";
			this.gbCommOpts.Size = new System.Drawing.Size(312, 280);
			this.gbCommOpts.TabIndex = 0;
			this.gbCommOpts.TabStop = false;
			this.gbFlow.Controls.Add(this.rbXonRts);
			this.gbFlow.Controls.Add(this.rbRtsCts);
			this.gbFlow.Controls.Add(this.rbXonXoff);
			this.gbFlow.Controls.Add(this.rbFlowNone);
			this.gbFlow.Location = new System.Drawing.Point(184, 136);
			this.gbFlow.Name = "gbFlow";
			this.gbFlow.Size = new System.Drawing.Size(112, 120);
			this.gbFlow.TabIndex = 7;
			this.gbFlow.TabStop = false;
			this.gbFlow.Text = "Flow Control";
			this.rbXonRts.Location = new System.Drawing.Point(16, 96);
			this.rbXonRts.Name = "rbXonRts";
			this.rbXonRts.Size = new System.Drawing.Size(72, 16);
			this.rbXonRts.TabIndex = 3;
			this.rbXonRts.Text = "Xon/RTS";
			this.rbRtsCts.Location = new System.Drawing.Point(16, 72);
			this.rbRtsCts.Name = "rbRtsCts";
			this.rbRtsCts.Size = new System.Drawing.Size(72, 16);
			this.rbRtsCts.TabIndex = 2;
			this.rbRtsCts.Text = "RTS/CTS";
			this.rbXonXoff.Location = new System.Drawing.Point(16, 48);
			this.rbXonXoff.Name = "rbXonXoff";
			this.rbXonXoff.Size = new System.Drawing.Size(72, 16);
			this.rbXonXoff.TabIndex = 1;
			this.rbXonXoff.Text = "Xon/Xoff";
			this.rbFlowNone.Checked = true;
			this.rbFlowNone.Location = new System.Drawing.Point(16, 24);
			this.rbFlowNone.Name = "rbFlowNone";
			this.rbFlowNone.Size = new System.Drawing.Size(72, 16);
			this.rbFlowNone.TabIndex = 0;
			this.rbFlowNone.TabStop = true;
			this.rbFlowNone.Text = "None";
			this.gbCnnPrefs.Controls.Add(this.cbStopBits);
			this.gbCnnPrefs.Controls.Add(this.cbParity);
			this.gbCnnPrefs.Controls.Add(this.cbDataBits);
			this.gbCnnPrefs.Controls.Add(this.lstopbits);
			this.gbCnnPrefs.Controls.Add(this.lparity);
			this.gbCnnPrefs.Controls.Add(this.ldatabits);
			this.gbCnnPrefs.Location = new System.Drawing.Point(16, 136);
			this.gbCnnPrefs.Name = "gbCnnPrefs";
			this.gbCnnPrefs.Size = new System.Drawing.Size(160, 120);
			this.gbCnnPrefs.TabIndex = 6;
			this.gbCnnPrefs.TabStop = false;
			this.gbCnnPrefs.Text = "Connection Preferences";
			this.cbStopBits.Location = new System.Drawing.Point(80, 88);
			this.cbStopBits.Name = "cbStopBits";
			this.cbStopBits.Size = new System.Drawing.Size(56, 21);
			this.cbStopBits.TabIndex = 5;
			this.cbParity.Location = new System.Drawing.Point(80, 56);
			this.cbParity.Name = "cbParity";
			this.cbParity.Size = new System.Drawing.Size(56, 21);
			this.cbParity.TabIndex = 4;
			this.cbDataBits.Location = new System.Drawing.Point(80, 24);
			this.cbDataBits.Name = "cbDataBits";
			this.cbDataBits.Size = new System.Drawing.Size(56, 21);
			this.cbDataBits.TabIndex = 3;
			this.lstopbits.Location = new System.Drawing.Point(16, 93);
			this.lstopbits.Name = "lstopbits";
			this.lstopbits.Size = new System.Drawing.Size(56, 16);
			this.lstopbits.TabIndex = 2;
			this.lstopbits.Text = "Stop Bits:";
			this.lparity.Location = new System.Drawing.Point(16, 61);
			this.lparity.Name = "lparity";
			this.lparity.Size = new System.Drawing.Size(56, 16);
			this.lparity.TabIndex = 1;
			this.lparity.Text = "Parity:";
			this.ldatabits.Location = new System.Drawing.Point(16, 29);
			this.ldatabits.Name = "ldatabits";
			this.ldatabits.Size = new System.Drawing.Size(56, 16);
			this.ldatabits.TabIndex = 0;
			this.ldatabits.Text = "Data Bits:";
			this.gbEcho.Controls.Add(this.rbEchoOn);
			this.gbEcho.Controls.Add(this.rbEchoOff);
			this.gbEcho.Location = new System.Drawing.Point(184, 64);
			this.gbEcho.Name = "gbEcho";
			this.gbEcho.Size = new System.Drawing.Size(112, 56);
			this.gbEcho.TabIndex = 5;
			this.gbEcho.TabStop = false;
			this.gbEcho.Text = "Echo";
			this.rbEchoOn.Location = new System.Drawing.Point(64, 24);
			this.rbEchoOn.Name = "rbEchoOn";
			this.rbEchoOn.Size = new System.Drawing.Size(40, 24);
			this.rbEchoOn.TabIndex = 1;
			this.rbEchoOn.Text = "On";
			this.rbEchoOff.Checked = true;
			this.rbEchoOff.Location = new System.Drawing.Point(16, 24);
			this.rbEchoOff.Name = "rbEchoOff";
			this.rbEchoOff.Size = new System.Drawing.Size(40, 24);
			this.rbEchoOff.TabIndex = 0;
			this.rbEchoOff.TabStop = true;
			this.rbEchoOff.Text = "Off";
			this.rbEchoOff.CheckedChanged += new System.EventHandler(this.rbEchoOff_CheckedChanged);
			this.gbspeed.Controls.Add(this.cbSpeed);
			this.gbspeed.Location = new System.Drawing.Point(16, 64);
			this.gbspeed.Name = "gbspeed";
			this.gbspeed.Size = new System.Drawing.Size(160, 56);
			this.gbspeed.TabIndex = 4;
			this.gbspeed.TabStop = false;
			this.gbspeed.Text = "Port Speed";
			this.cbSpeed.Location = new System.Drawing.Point(56, 24);
			this.cbSpeed.Name = "cbSpeed";
			this.cbSpeed.Size = new System.Drawing.Size(80, 21);
			this.cbSpeed.TabIndex = 0;
			this.cbPort.Location = new System.Drawing.Point(72, 24);
			this.cbPort.Name = "cbPort";
			this.cbPort.Size = new System.Drawing.Size(80, 21);
			this.cbPort.TabIndex = 3;
			this.lcp.Location = new System.Drawing.Point(24, 29);
			this.lcp.Name = "lcp";
			this.lcp.Size = new System.Drawing.Size(32, 16);
			this.lcp.TabIndex = 0;
			this.lcp.Text = "Port";
			this.butok.Location = new System.Drawing.Point(240, 296);
			this.butok.Name = "butok";
			this.butok.Size = new System.Drawing.Size(64, 24);
			this.butok.TabIndex = 1;
			this.butok.Text = "Ok";
			this.butok.Click += new System.EventHandler(this.butok_Click);
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(328, 326);
			this.Controls.Add(this.butok);
			this.Controls.Add(this.gbCommOpts);
			this.Name = "CommOptions";
			this.Text = "COM Port Options";
			this.gbCommOpts.ResumeLayout(false);
			this.gbFlow.ResumeLayout(false);
			this.gbCnnPrefs.ResumeLayout(false);
			this.gbEcho.ResumeLayout(false);
			this.gbspeed.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		private void rbEchoOff_CheckedChanged(object sender, System.EventArgs e)
		{
		}

		private void butok_Click(object sender, System.EventArgs e)
		{
			// save the settings in the registry

			MyRegistry reg = new MyRegistry();

			try {
				// The port is saved by its text, matching how the constructor restores it by name.
				string port = this.cbPort.Text;
				string speed = cbSpeed.SelectedIndex.ToString();
				string dataBits, parity, stopBits, echo;

				dataBits = this.cbDataBits.SelectedIndex.ToString();
				parity = cbParity.SelectedIndex.ToString();
				stopBits = cbStopBits.SelectedIndex.ToString();
				// If no echo or flow button is checked, the Off and None codes are saved.
				int i = ECHO_OFF;

				if (rbEchoOff.Checked) {
					i = ECHO_OFF;
				}
				else if (this.rbEchoOn.Checked) {
					i = ECHO_ON;
				}
				echo = i.ToString();

				string flow;

				i = FLOW_NONE;

				if (this.rbFlowNone.Checked) {
					i = FLOW_NONE;
				}
				else if (rbXonXoff.Checked) {
					i = FLOW_XON_XOFF;
				}
				else if (rbRtsCts.Checked) {
					i = FLOW_RTS_CTS;
				}
				else if (rbXonRts.Checked) {
					i = FLOW_XON_RTS;
				}
				flow = i.ToString();

				reg.setString(CommPortStr, port);
				reg.setString(BaudRateStr, speed);
				reg.setString(ParityStr, parity);
				reg.setString(StopBitsStr, stopBits);
				reg.setString(DataBitsStr, dataBits);
				reg.setString(EchoStr, echo);
				reg.setString(FlowCtrlStr, flow);
				reg = null;
			}
			catch (Exception ex) {
				MessageBox.Show("COM Port Options: " + ex.Message + " : " + ex.StackTrace);
			}
			// The form is hidden even if saving failed. Hiding rather than closing keeps it
			// available to the getters.
			this.Hide();

		}

		public string getCommPort() {
			return this.cbPort.Text;
		}

		public string getSettings() {
			string s = "";

			// Joins speed, parity letter, data bits and stop bits with commas; for example, 9600,
			// None, 8, 1 gives "9600,n,8,1". Each list needs a selected item.
			s = s + this.cbSpeed.SelectedItem.ToString() + ",";

			s = s + this.cbParity.SelectedItem.ToString().Substring(0,1).ToLower() + ",";

			s = s + this.cbDataBits.SelectedItem.ToString() + ",";

			s = s + this.cbStopBits.SelectedItem.ToString();
			return s;
		}

		public int getSpeed() {
			// The selected text is parsed, so "115200" returns 115200.
			return int.Parse(this.cbSpeed.SelectedItem.ToString());
		}

		public short getDataBits() {
			return short.Parse(this.cbDataBits.SelectedItem.ToString());
		}

		/// <summary>
		/// The value of the chosen System.IO.Ports.Parity, for example 1 for "Odd".
		/// </summary>
		public short getParity() {
			// The returned number differs from the list index: "Even" is index 0, but Parity.Even
			// is 2.
			return (short)(Parity)Enum.Parse(typeof(Parity), this.cbParity.SelectedItem.ToString());
		}

		/// <summary>
		/// The value of the chosen System.IO.Ports.StopBits: 1, 2, or 3 for "1.5".
		/// </summary>
		public short getStopBits() {
			string s = this.cbStopBits.SelectedItem.ToString();
			// short.Parse cannot read "1.5", hence the special case. "1" and "2" parse to the same
			// numbers as StopBits.One and StopBits.Two.
			return (s == "1.5") ? (short)StopBits.OnePointFive : short.Parse(s);
		}
	}
}
