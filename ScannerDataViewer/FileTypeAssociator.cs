/*
 * Registers a file extension under HKEY_CLASSES_ROOT so the shell opens it with this executable.
 * Register first removes any existing extension and ScannerDataFile keys, then recreates them with
 * an open command and an icon. DeleteClassesRootSubKey and ToShortPathName support it, the latter
 * through the Win32 GetShortPathName call.
 */
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Text;

namespace DortaTro.ScannerDataViewer
{
	internal static class FileTypeAssociator
	{
		public static void Register(string fileExtension)
		{
			// Accepts the extension with or without a leading dot, so "spm" and ".spm" both
			// register ".spm".
			if (!fileExtension.StartsWith("."))
			{
				fileExtension = '.' + fileExtension;
			}

			// Both deletes run before any key is created, so existing subkeys under either name do
			// not remain.
			DeleteClassesRootSubKey(fileExtension);
			DeleteClassesRootSubKey("ScannerDataFile");

			using (RegistryKey fileExtensionKey = Registry.ClassesRoot.CreateSubKey(fileExtension))
			{
				fileExtensionKey.SetValue(null, "ScannerDataFile");
			}
			using (RegistryKey fileTypeKey = Registry.ClassesRoot.CreateSubKey("ScannerDataFile"))
			{
				fileTypeKey.SetValue(null, "Fabrikam PID data file");

				using (RegistryKey shellKey = fileTypeKey.CreateSubKey("shell"))
				{
					using (RegistryKey openKey = shellKey.CreateSubKey("open"))
					{
						using (RegistryKey commandKey = openKey.CreateSubKey("command"))
						{
							// Both the executable path and %1 are quoted, so paths containing
							// spaces arrive as single arguments.
							commandKey.SetValue(null, "\"" + Application.ExecutablePath + "\" \"%1\"");
						}
					}
				}
				using (RegistryKey iconKey = fileTypeKey.CreateSubKey("DefaultIcon"))
				{
					// The ",0" suffix selects the first icon in the executable.
					iconKey.SetValue(null, ToShortPathName(Application.ExecutablePath) + ",0", RegistryValueKind.ExpandString);
				}
			}
		}

		private static void DeleteClassesRootSubKey(string keyName)
		{
			try
			{
				List<string> keyNames = new List<string>(Registry.ClassesRoot.GetSubKeyNames());
				// Matches key names without regard to case, so a missing key is skipped. An
				// ArgumentException from the lookup or the delete is ignored.
				if (keyNames.Exists(name => string.Equals(name, keyName, System.StringComparison.OrdinalIgnoreCase)))
				{
					Registry.ClassesRoot.DeleteSubKeyTree(keyName);
				}
			}
			catch (System.ArgumentException)
			{
			}
		}
		private static string ToShortPathName(string longName)
		{
			StringBuilder shortPathBuffer = new StringBuilder(1000);
			uint bufferLength = (uint)shortPathBuffer.Capacity;

			// A failed call returns 0 and leaves the buffer empty, so the long path is used instead.
			if (FileTypeAssociator.GetShortPathName(longName, shortPathBuffer, bufferLength) == 0)
			{
				return longName;
			}

			return shortPathBuffer.ToString();
		}

		[DllImport("Kernel32.dll")]
		private static extern uint GetShortPathName(string lpszLongPath, [Out] StringBuilder lpszShortPath, uint cchBuffer);
	}
}
