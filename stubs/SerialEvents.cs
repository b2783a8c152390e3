// Stand-in for a gap of Mono's, only for running the debugger here: Mono never raises
// SerialPort.DataReceived, so the debugger's handler (DebugPort.RxData) would never run.
// Start() starts a background thread that, every few milliseconds, finds each SerialPort held in
// a field of an open form and, while it is open with bytes to read, raises its DataReceived on
// that thread, as .NET does on Windows. Main(args) loads the program given as args[0], calls
// Start() and runs the program's own entry point:
//     mono SerialEvents.exe PropellerDebug.exe
using System;
using System.IO;
using System.IO.Ports;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

public static class SerialEvents
{
	public static void Start()
	{
		Thread watch = new Thread(Watch);
		watch.IsBackground = true;
		watch.Start();
	}

	static void Watch()
	{
		BindingFlags inside = BindingFlags.NonPublic | BindingFlags.Instance;
		MethodInfo raise = typeof(SerialPort).GetMethod("OnDataReceived", inside, null,
			new Type[] { typeof(SerialDataReceivedEventArgs) }, null);
		ConstructorInfo chars = typeof(SerialDataReceivedEventArgs).GetConstructor(inside, null,
			new Type[] { typeof(SerialData) }, null);
		while (true) {
			Thread.Sleep(5);
			try {
				Form[] forms = new Form[Application.OpenForms.Count];
				((System.Collections.ICollection)Application.OpenForms).CopyTo(forms, 0);
				foreach (Form form in forms) {
					foreach (FieldInfo field in form.GetType().GetFields(inside | BindingFlags.Public)) {
						SerialPort port = field.GetValue(form) as SerialPort;
						if (port != null && port.IsOpen && port.BytesToRead > 0) {
							raise.Invoke(port, new object[] { chars.Invoke(new object[] { SerialData.Chars }) });
						}
					}
				}
			} catch (Exception) {
				// A form or port that closed while it was looked at; the next pass sees it as it is.
			}
		}
	}

	[STAThread]
	public static void Main(string[] args)
	{
		string folder = Path.GetDirectoryName(Path.GetFullPath(args[0]));
		AppDomain.CurrentDomain.AssemblyResolve += delegate(object sender, ResolveEventArgs e) {
			string dll = Path.Combine(folder, new AssemblyName(e.Name).Name + ".dll");
			return File.Exists(dll) ? Assembly.LoadFrom(dll) : null;
		};
		Assembly program = Assembly.LoadFrom(args[0]);
		Start();
		program.EntryPoint.Invoke(null, null);
	}
}
