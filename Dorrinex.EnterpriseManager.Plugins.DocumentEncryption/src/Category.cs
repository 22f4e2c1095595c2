/*
 * Category groups Folder objects under a name and base directory and tracks total and unencrypted
 * file counts across them. Subclasses fill SubFolders and the counts through GetFileCount. Reset
 * clears both before a fresh count. Encrypt then runs each folder's encryption in turn, collects
 * its error messages, and lowers the category's own unencrypted count as files are encrypted.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

using Dorrinex.Security.Cryptography;

namespace Dorrinex.EnterpriseManager.Plugins.DocumentEncryption
{
  public abstract class Category
  {
    public Category()
    {
      Name = "";
      DirectoryPath = "";
      SubFolders = new List<Folder>();
    }

    public Category(string name, string path)
    {
      Name = name;
      DirectoryPath = path;
      SubFolders = new List<Folder>();
    }

    public bool Checked { get; set; }
    public string Name { get; set; }
    public string DirectoryPath { get; set; }

    public List<Folder> SubFolders { get; set; }

    public int FileCount { get; set; }

    public int EncryptedFileCount
    {
      // Derived rather than stored: with FileCount 10 and UnencryptedFileCount 4 this yields 6.
      get { return FileCount - UnencryptedFileCount; }
    }

    public int UnencryptedFileCount { get; set; }

    public abstract List<ErrorMessage> GetFileCount(EncryptionDecryptionSymmetric algorithm, BackgroundWorker worker);

    public void Reset()
    {
      SubFolders = new List<Folder>();
      FileCount = 0;
      UnencryptedFileCount = 0;
    }

    public List<ErrorMessage> Encrypt(BackgroundWorker worker)
    {
      var errMessages = new List<ErrorMessage>();
      foreach (var subFolder in SubFolders)
      {
        // The folder's count is read before and after its encryption, because the folder shrinks
        // its list only for files it actually encrypted.
        var old_UnencryptedFileCount = subFolder.UnencryptedFileCount;
        errMessages.AddRange(subFolder.Encrypt(worker));
        int new_UnencryptedFileCount = subFolder.UnencryptedFileCount;
        if (old_UnencryptedFileCount != new_UnencryptedFileCount)
        {
          // Encryption should only lower a folder's unencrypted count, so a rise is treated as an
          // inconsistent state and aborts the whole run.
          if (old_UnencryptedFileCount < new_UnencryptedFileCount)
          {
            throw new InvalidOperationException("Verschlüsselung: Mehr Dateien sind nicht verschlüsselt als verschlüsselt.");
          }

          // The difference is subtracted from the category total: a folder going from 5 to 2
          // unencrypted files lowers UnencryptedFileCount by 3.
          UnencryptedFileCount -= old_UnencryptedFileCount - new_UnencryptedFileCount;
        }
      }
      return errMessages;
    }
  }
}
