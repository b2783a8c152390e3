/*
 * Keeps string settings as values under one per-user registry key, opening and closing the key on
 * each call so no handle stays open between calls. Reads of a missing key or value give an empty
 * string, while listing gives null when the key is absent.
 */
using System;
using Microsoft.Win32;
using System.Windows.Forms;

namespace PropellerDebug
{
	class MyRegistry
	{
		public MyRegistry()
		{
		}
		public static string FileNameKey = "FileName";
		private string keystr = @"Software\Devhouse\PasmDebugger";
		public void dumpKeys()
		{
			string[] kns = getKeyNames();
			int cnt = 0;
			Console.WriteLine("Subkeys of " + keystr);
			Console.WriteLine("-----------------------------------------------");
			if (kns == null) return;
			foreach (string s in kns)
			{
				Console.WriteLine(s +" " +  getString(s));
				cnt++;
				// The dump stops after ten values, however many the key holds.
				if ( cnt >= 10) return;
			}
		}
		public string[] getKeyNames()
		{
			RegistryKey k = Registry.CurrentUser.OpenSubKey(keystr);
			if (k != null)
			{
				string[] names = k.GetValueNames();
				k.Close();
				return names;
			}
			return null;
		}
		public string getString(string key)
		{
			string val = "";

			RegistryKey k = Registry.CurrentUser.OpenSubKey(keystr);
			if (k != null)
			{
				val = (string)k.GetValue(key);
				if (val == null) val = "";
				k.Close();
			}
			return val;
		}
		public void setString(string key, string val)
		{
			// CreateSubKey opens the key or creates it first, so the first write also makes the
			// key.
			RegistryKey k = Registry.CurrentUser.CreateSubKey(keystr);
			if (k != null)
			{
				k.SetValue(key, val);
				k.Close();
			}
		}
	}
}
