/*
 * Counts report files in a base directory made of numbered subfolders, each holding a "reports"
 * folder. A Folder built with the shared cipher counts each subfolder. Non-empty ones are added to
 * SubFolders and their totals summed. Errors are collected rather than thrown.
 */
using Dorrinex.Security.Cryptography;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;

namespace Dorrinex.EnterpriseManager.Plugins.DocumentEncryption
{
	public class OneClickReports : Category
	{
		public OneClickReports(string name, string path)
			: base(name, path)
		{

		}

		public override List<ErrorMessage> GetFileCount(EncryptionDecryptionSymmetric algorithm, BackgroundWorker worker)
		{
			FileCount = 0;
			UnencryptedFileCount = 0;

			List<ErrorMessage> messages = new List<ErrorMessage>();
			DirectoryInfo dirInfo = new DirectoryInfo(DirectoryPath);

			try
			{
				foreach (DirectoryInfo subDir in dirInfo.EnumerateDirectories())
				{
					int i = -1;
					// Only numeric names are scanned: "42" is, "archive" is skipped.
					if (Int32.TryParse(subDir.Name, out i))
					{
						Folder subFolder = new Folder(Path.Combine(subDir.FullName, "reports"), algorithm);
						try
						{
							if (Directory.Exists(subFolder.FolderPath))
							{
								messages.AddRange(subFolder.GetFileCount(worker));

								if (subFolder.FileCount > 0 && subFolder.FileCount - subFolder.UnencryptedFileCount >= 0)
								{
									SubFolders.Add(subFolder);

									FileCount += subFolder.FileCount;
									UnencryptedFileCount += subFolder.UnencryptedFileCount;
								}
							}
						}
						catch (Exception exc)
						{
							// A failing subfolder is logged under its path and the scan goes on.
							messages.Add(new ErrorMessage(ErrorMessage.ErrorType.Ordner, subFolder.FolderPath, exc.Message));
						}
					}
				}
			}
			catch (Exception exc)
			{
				// If enumerating the base directory fails, the counts summed so far are kept.
				messages.Add(new ErrorMessage(ErrorMessage.ErrorType.Ordner, this.DirectoryPath, exc.Message));
			}

			return messages;
		}
	}
}
