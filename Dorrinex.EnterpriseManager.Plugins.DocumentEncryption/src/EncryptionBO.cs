/*
 * Keeps one shared Rijndael cipher and the list of document categories found under the portal
 * directory. CheckFolders resets every category and recounts files in the checked ones; Encrypt
 * then handles each checked category that still has unencrypted files, reporting progress through
 * the BackgroundWorker. Encrypt relies on UnencryptedFileCount, which CheckFolders fills in, so it
 * should run first. Each call clears ErrMessages.
 */
using Dorrinex.EnterpriseManager.CLI.Base;
using Dorrinex.Security.Cryptography;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;

namespace Dorrinex.EnterpriseManager.Plugins.DocumentEncryption
{
	public class EncryptionBO
	{
		private static EncryptionBO _instance;
		private EncryptionDecryptionSymmetric _algorithm;

		/// <summary>
		/// Built on first access; after ReleaseInstance the next access creates a new instance and
		/// reads the portal path again.
		/// </summary>
		public static EncryptionBO Instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = new EncryptionBO();
				}

				return _instance;
			}
		}

		public List<Category> Categories { get; set; }
		public Category CurrentCategory { get; set; }
		public List<ErrorMessage> ErrMessages { get; set; }

		private EncryptionBO()
		{
			_algorithm = new EncryptionDecryptionSymmetric(EncryptionDecryptionSymmetric.AlgorithmEnum.Rijndael);
			_algorithm.Key = GetKey();
			_algorithm.IV = GetIv();

			string basePath = "";
			using (DestinationManager dm = new DestinationManager())
			{
				basePath = dm.GetValue(DestinationManager.Destination.Portal);
				basePath = Path.Combine(basePath, "portal");
			}

			Categories = new List<Category>()
			{
				new OneClickReports("DORRINEX OneClick PDF-Auswertungen", basePath),
			};

			ErrMessages = new List<ErrorMessage>();
		}

		public void ReleaseInstance()
		{
			_instance = null;
		}

		private string GetKey()
		{
			return "<ENCRYPTION_KEY>";
		}

		private string GetIv()
		{
			return "<ENCRYPTION_IV>";
		}

		public void CheckFolders(BackgroundWorker worker)
		{
			ErrMessages.Clear();

			foreach (var category in Categories)
			{
				// Reset runs on unchecked categories too.
				category.Reset();
				if (category.Checked)
				{
					ErrMessages.AddRange(category.GetFileCount(_algorithm, worker));
				}
			}
		}

		public Boolean Encrypt(BackgroundWorker worker)
		{
			ErrMessages.Clear();

			foreach (var category in Categories)
			{
				if (category.Checked && category.UnencryptedFileCount > 0)
				{
					CurrentCategory = category;
					// CurrentCategory is set before reporting, so the handler receiving this
					// object knows which category is running.
					worker.ReportProgress(0, this);
					ErrMessages.AddRange(category.Encrypt(worker));
					worker.ReportProgress(100, this);
				}
			}

			// True only if no category returned an error.
			return !ErrMessages.Any();
		}
	}
}
