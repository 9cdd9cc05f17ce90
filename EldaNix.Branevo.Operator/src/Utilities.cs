/*
 * Copies the files at the top of a source folder, and those in each of its direct subfolders, into
 * a destination folder with matching subfolder names. Missing folders are created on demand, and
 * errors are swallowed so one failure never stops the rest.
 */
using System.IO;

using EldaNix.Operator.Interfaces;
using EldaNix.Operator.Interfaces.Storage;
using EldaNix.Branevo.Operator.Settings;

namespace EldaNix.Branevo.Operator
{
	public static class Utilities
	{
		public static void CopyUserScopeFiles(string sourcePath, string destPath)
		{
			try
			{
				if (!Directory.Exists(sourcePath))
					return;

				#region Copy Common files
				copy(sourcePath, destPath);

				#endregion

				#region Copy Culture files
				// Only one level of subfolders is copied; deeper folders are skipped.
				foreach (string dir in Directory.GetDirectories(sourcePath))
				{
					string srcFolder = Path.Combine(sourcePath, dir);
					string area = new DirectoryInfo(dir).Name;
					string destFolder = Path.Combine(destPath, area);
					copy(srcFolder, destFolder);
				}
				#endregion
			}
			catch
			{
				//No problem, but fail
			}
		}

		private static void copy(string source, string dest)
		{
			try
			{
				foreach (string file in Directory.GetFiles(source))
				{
					try
					{
						string sourceFilePath = file;

						string destFilePath = Path.Combine(dest, Path.GetFileName(sourceFilePath));

						if (!Directory.Exists(dest))
						{
							Directory.CreateDirectory(dest);
						}

						// Without overwrite this throws if the file already exists, so existing
						// files are kept.
						File.Copy(sourceFilePath, destFilePath);
					}
					catch
					{
						//No problem
					}
				}
			}
			catch
			{
				//No problem
			}
		}
	}
}
