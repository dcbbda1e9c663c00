/*
 * Thin wrappers over System.IO for resetting, creating and deleting paths, plus a recursive copy.
 * ResetDirectory, EnsureDirectory and DeleteFile swallow every exception, so callers get no signal
 * of failure, while CopyRecursive lets exceptions propagate. CopyRecursive walks a tree by asking
 * IsItemFile whether a path is a file and, for a directory, listing its children through
 * GetItemsInDirectory and recursing into each.
 */
using System.IO;
using System.Collections.Generic;

namespace FileSystem
{
	internal static class FileHelper
	{

		#region Public methods

		/// <summary>
		/// 	Clears directory, creates directory if not exist.
		/// </summary>
		/// <param name="dirPath"></param>
		public static void ResetDirectory(string dirPath)
		{
			// Deletion and creation sit in separate try blocks so that a failed recursive delete
			// still lets the creation step run; in that case the old directory and whatever it
			// holds remain.
			try
			{
				if (Directory.Exists(dirPath))
				{
					Directory.Delete(dirPath, true);
				}
			}
			catch { }

			try
			{
				if (!Directory.Exists(dirPath))
				{
					Directory.CreateDirectory(dirPath);
				}
			}
			catch { }
		}

		/// <summary>
		/// 	Creates the directory if doesn't exist.
		/// </summary>
		/// <param name="dirPath">The dir path.</param>
		public static void EnsureDirectory(string dirPath)
		{
			try
			{
				if (!Directory.Exists(dirPath))
				{
					Directory.CreateDirectory(dirPath);
				}
			}
			catch { }
		}

        /// <summary>Deletes the file</summary>
        /// <param name="path">The file path</param>
        public static void DeleteFile(string path)
        {
            try
            {
                if (File.Exists(path))
                {
                    File.Delete(path);
                }
            }
            catch { }
        }

		/// <summary>
		/// Places sourcePath inside targetPath: copying a folder named img into out yields out\img
		/// with the same contents, and existing files there are overwritten.
		/// </summary>
		public static void CopyRecursive(string sourcePath, string targetPath)
		{
			if (IsItemFile(sourcePath))
			{
				var newFilePath = Path.Combine(targetPath, Path.GetFileName(sourcePath));
				File.Copy(sourcePath, newFilePath, true);
			}
			else
			{
				// Copy Directory
				string directoryName = Path.GetFileName(sourcePath);
				string newDirectoryPath = Path.Combine(targetPath, directoryName);
				if (!Directory.Exists(newDirectoryPath)) Directory.CreateDirectory(newDirectoryPath);

				var paths = GetItemsInDirectory(sourcePath);
				foreach (var path in paths)
				{
					CopyRecursive(path, newDirectoryPath);
				}
			}
		}

		#endregion

		#region Private methods

		/// <summary>
		/// Lists only immediate children, subdirectories first and then files; deeper levels are
		/// reached by CopyRecursive calling back into itself.
		/// </summary>
		static List<string> GetItemsInDirectory(string dirPath)
		{
			var paths = new List<string>();
			foreach (string directoryPath in Directory.GetDirectories(dirPath))
			{
				paths.Add(directoryPath);
			}

			foreach (string filePath in Directory.GetFiles(dirPath))
			{
				paths.Add(filePath);
			}

			return paths;
		}

		static bool IsItemFile(string path)
		{
			var attr = File.GetAttributes(path);
			if ((attr & FileAttributes.Directory) == FileAttributes.Directory)
			{
				return false;
			}

			return true;
		}

		#endregion

	}
}
