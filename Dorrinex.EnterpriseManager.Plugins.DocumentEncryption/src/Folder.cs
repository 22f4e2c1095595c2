/*
 * Folder counts the files in one directory tree and then encrypts them one at a time with the
 * symmetric algorithm it is given. GetFileCount must run before Encrypt, because only GetFileCount
 * fills FilesToEncrypt. Encrypt removes each successfully encrypted file from that list, so
 * UnencryptedFileCount falls during the run, and Category.Encrypt reads that count. Each method
 * clears ErrMessages first and returns only its own errors.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;

using Dorrinex.Security.Cryptography;

namespace Dorrinex.EnterpriseManager.Plugins.DocumentEncryption
{
  public class Folder
  {
    private EncryptionDecryptionSymmetric _algorithm;

    public string Name { get; set; }
    public string FolderPath { get; set; }

    public int FileCount { get; set; }

    public int EncryptedFileCount
    {
      get { return FileCount - UnencryptedFileCount; }
    }

    private List<ErrorMessage> ErrMessages { get; set; }

    public int UnencryptedFileCount 
    { 
      get
      {
        if (FilesToEncrypt != null)
        {
          return FilesToEncrypt.Count;
        }
        else
        {
          return 0;
        } 
      }
    }

    public List<string> FilesToEncrypt { get; set; }

    public Folder(string path, EncryptionDecryptionSymmetric algorithm)
    {
      FolderPath = path;
      _algorithm = algorithm;
      ErrMessages = new List<ErrorMessage>();
    }

    public List<ErrorMessage> GetFileCount(BackgroundWorker worker)
    {
      ErrMessages.Clear();
      try
      {
        var d = new DirectoryInfo(FolderPath);
        // For a path ending in Docs\Archive, Name becomes "Docs\Archive". For a drive root, Parent
        // is null, so the failure lands in the catch below.
        Name = Path.Combine(d.Parent.Name, d.Name);
        var files = Directory.GetFiles(FolderPath, "*", SearchOption.AllDirectories);
        FileCount = files.Length;
        // FileCount includes .lck files but FilesToEncrypt leaves them out, so those files count
        // toward EncryptedFileCount.
        FilesToEncrypt = files.Where(x => !x.EndsWith(".lck", StringComparison.InvariantCultureIgnoreCase)).ToList();
      }
      catch (Exception ex)
      {
        ErrMessages.Add(new ErrorMessage(ErrorMessage.ErrorType.Ordner, FolderPath, ex.Message));
        return ErrMessages;
      }

      return ErrMessages;
    }

    public List<ErrorMessage> Encrypt(BackgroundWorker worker)
    {
      ErrMessages.Clear();
      // The Folder itself is passed as user state, so the progress handler can read its live
      // counts.
      worker.ReportProgress(0, this);
      for (int i = 0; i < FilesToEncrypt.Count; i++)
      {
        try
        {
          // Timestamps are captured before encryption so they can be copied onto the new encrypted
          // file.
          DateTime cdate = File.GetCreationTime(FilesToEncrypt[i]);
          DateTime adate = File.GetLastAccessTime(FilesToEncrypt[i]);
          DateTime wdate = File.GetLastWriteTime(FilesToEncrypt[i]);
          string encryptedFilename = EncryptionDecryptionSymmetric.GetEncryptedFileName(FilesToEncrypt[i]);

          if (_algorithm.EncryptFileToFile(FilesToEncrypt[i], encryptedFilename))
          {
            File.SetCreationTime(encryptedFilename, cdate);
            File.SetLastAccessTime(encryptedFilename, adate);
            File.SetLastWriteTime(encryptedFilename, wdate);

            // The original is deleted only after encryption succeeded. RemoveAt followed by i--
            // keeps the loop from skipping the file that shifts into slot i.
            File.Delete(FilesToEncrypt[i]);
            FilesToEncrypt.RemoveAt(i);
            i--;
            worker.ReportProgress(50, this);
          }
          else
          {
            // Failed files stay in the list, so they remain counted as unencrypted and can be
            // retried.
            ErrMessages.Add(new ErrorMessage(ErrorMessage.ErrorType.Datei, FilesToEncrypt[i], "Verschlüsseln fehlgeschlagen."));
          }
        }
        catch (Exception ex)
        {
          ErrMessages.Add(new ErrorMessage(ErrorMessage.ErrorType.Datei, FilesToEncrypt[i], ex.Message));
        }
      }

      worker.ReportProgress(100, this);

      return ErrMessages;
    }
  }
}
