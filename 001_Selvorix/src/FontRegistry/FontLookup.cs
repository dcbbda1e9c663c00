/*
 * Answers two questions about the local machine: whether a font family is installed, and where a
 * named program is registered under HKEY_LOCAL_MACHINE. Font checks run against one installed-font
 * collection that is built once and then shared. The path lookup has FindRegisteredPath scan the
 * App Paths key, and the Office key only if that finds nothing. Any value found is joined onto the
 * ProgramFiles folder.
 */
using System;
using System.Linq;

namespace FontRegistry
{
	internal static class FontLookup
	{
		/// <summary>
		/// Created once by the static constructor and read by every IsFontInstalled call.
		/// </summary>
		private static readonly System.Drawing.Text.InstalledFontCollection installedFonts;
		
		static FontLookup()
		{
			installedFonts = new System.Drawing.Text.InstalledFontCollection();
		}
		
		public static Boolean IsFontInstalled(String fontName)
		{
			// Family names are compared case-insensitively with invariant rules, so "arial"
			// matches a family named "Arial". A null fontName equals no name and gives false.
			return installedFonts.Families.Any(x => string.Equals(x.Name, fontName, StringComparison.InvariantCultureIgnoreCase));
		}
		
		/// <summary>
		/// Returns the ProgramFiles folder joined to the registered value, or an empty string when
		/// neither key lists the program. Trim runs outside any try block, so a null programName
		/// throws instead of returning empty.
		/// </summary>
		public static String GetFontFilePath(string programName)
		{
			var localMachine = Microsoft.Win32.Registry.LocalMachine;
			var officeKeyPath = String.Empty;
			var relativePath = String.Empty;
			programName = programName.Trim();
			var appPathsKeyPath = "SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\App Paths";
			// The assert stops the registry permission stack walk at this frame for the App Paths
			// key, so callers do not need that permission themselves.
			var appPathsPermission = new System.Security.Permissions.RegistryPermission(System.Security.Permissions.RegistryPermissionAccess.AllAccess, "HKEY_LOCAL_MACHINE\\" + appPathsKeyPath);
			appPathsPermission.Assert();
			var key = localMachine.OpenSubKey(appPathsKeyPath, false);
			// A null key is handled inside FindRegisteredPath, which then returns empty and lets
			// the Office fallback run.
			relativePath = FindRegisteredPath(programName, key);
			if (key != null)
				key.Close();
			// Any exception while searching the Office key is swallowed, and relativePath stays
			// empty.
			if (relativePath == string.Empty)
			{
				try
				{
					officeKeyPath = "SOFTWARE\\Microsoft\\Office";
					var officePermission = new System.Security.Permissions.RegistryPermission(System.Security.Permissions.RegistryPermissionAccess.AllAccess, "HKEY_LOCAL_MACHINE\\" + officeKeyPath);
					// A frame holds one Assert at a time, so the App Paths one is reverted first.
					System.Security.CodeAccessPermission.RevertAssert();
					officePermission.Assert();
					key = localMachine.OpenSubKey(officeKeyPath, false);
					relativePath = FindRegisteredPath(programName, key);
					if (key != null)
						key.Close();
				}
				catch 
				{
				}
			}
			if (relativePath == string.Empty)
			{
				return String.Empty;
			}
			// Plain string joining: a value of "App\tool.exe" becomes the ProgramFiles folder, a
			// backslash, then "App\tool.exe".
			return Environment.GetEnvironmentVariable("ProgramFiles") + "\\" + relativePath;
		}
		
		/// <summary>
		/// Scans only the value names stored directly on key, not its subkeys, and returns the
		/// first one, in GetValueNames order, that equals a candidate name. A null key or any read
		/// error gives an empty string.
		/// </summary>
		private static String FindRegisteredPath(string programName, Microsoft.Win32.RegistryKey key)
		{
			try
			{
				if (key == null)
				{
					throw new Exception("Not able to open registry");
				}
				foreach (var valueName in key.GetValueNames())
				{
					// For programName "tool" the candidates are tool.exe, tool.0 to tool.4,
					// tool.5.0, and tool.5.0 to tool.5.4. With "tool.exe" the first candidate
					// becomes tool.exe.exe and the ".5" + ".0" one becomes tool.exe.5.0, while the
					// Replace-based candidates drop ".exe".
					if(string.Equals(valueName, programName + ".exe", StringComparison.InvariantCultureIgnoreCase))
					{
						return key.GetValue(valueName).ToString();
					}
					else if(string.Equals(valueName, programName.Replace(".exe", "") + ".0", StringComparison.InvariantCultureIgnoreCase))
					{
						return key.GetValue(valueName).ToString();
					}
					else if(string.Equals(valueName, programName.Replace(".exe", "") + ".1", StringComparison.InvariantCultureIgnoreCase))
					{
						return key.GetValue(valueName).ToString();
					}
					else if(string.Equals(valueName, programName.Replace(".exe", "") + ".2", StringComparison.InvariantCultureIgnoreCase))
					{
						return key.GetValue(valueName).ToString();
					}
					else if(string.Equals(valueName, programName.Replace(".exe", "") + ".3", StringComparison.InvariantCultureIgnoreCase))
					{
						return key.GetValue(valueName).ToString();
					}
					else if(string.Equals(valueName, programName.Replace(".exe", "") + ".4", StringComparison.InvariantCultureIgnoreCase))
					{
						return key.GetValue(valueName).ToString();
					}
					else if(string.Equals(valueName, programName + ".5" + ".0", StringComparison.InvariantCultureIgnoreCase))
					{
						return key.GetValue(valueName).ToString();
					}
					else if(string.Equals(valueName, programName.Replace(".exe", "") + ".5.0", StringComparison.InvariantCultureIgnoreCase))
					{
						return key.GetValue(valueName).ToString();
					}
					else if(string.Equals(valueName, programName.Replace(".exe", "") + ".5.1", StringComparison.InvariantCultureIgnoreCase))
					{
						return key.GetValue(valueName).ToString();
					}
					else if(string.Equals(valueName, programName.Replace(".exe", "") + ".5.2", StringComparison.InvariantCultureIgnoreCase))
					{
						return key.GetValue(valueName).ToString();
					}
					else if(string.Equals(valueName, programName.Replace(".exe", "") + ".5.3", StringComparison.InvariantCultureIgnoreCase))
					{
						return key.GetValue(valueName).ToString();
					}
					else if(string.Equals(valueName, programName.Replace(".exe", "") + ".5.4", StringComparison.InvariantCultureIgnoreCase))
					{
						return key.GetValue(valueName).ToString();
					}
				}
			}
			catch (Exception)
			{
				return string.Empty;
			}
			return string.Empty;
		}
	}
}
