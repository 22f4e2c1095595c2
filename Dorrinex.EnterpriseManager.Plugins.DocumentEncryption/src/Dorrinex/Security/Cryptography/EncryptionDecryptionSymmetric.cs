using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Dorrinex.Security.Cryptography
{
  /// <summary>
  /// Symmetrische Verschlüsselung von Dateien. Schlüssel und IV werden als Texte gesetzt; die
  /// Schlüsselbytes sind deren SHA-256-, die IV-Bytes deren MD5-Hash (CBC, PKCS7).
  /// </summary>
  public class EncryptionDecryptionSymmetric
  {
    public enum AlgorithmEnum
    {
      Rijndael
    }

    private byte[] _key;
    private byte[] _iv;

    /// <summary>
    /// Es gibt nur Rijndael.
    /// </summary>
    public EncryptionDecryptionSymmetric(AlgorithmEnum algorithm)
    {
    }

    public string Key
    {
      set
      {
        using (var sha = SHA256.Create())
        {
          _key = sha.ComputeHash(Encoding.UTF8.GetBytes(value));
        }
      }
    }

    public string IV
    {
      set
      {
        using (var md5 = MD5.Create())
        {
          _iv = md5.ComputeHash(Encoding.UTF8.GetBytes(value));
        }
      }
    }

    /// <summary>
    /// Name der verschlüsselten Datei: der Originalname mit der Endung .lck.
    /// </summary>
    public static string GetEncryptedFileName(string path)
    {
      return path + ".lck";
    }

    /// <summary>
    /// Verschlüsselt sourcePath nach targetPath; Fehler beim Lesen oder Schreiben werden geworfen.
    /// </summary>
    public bool EncryptFileToFile(string sourcePath, string targetPath)
    {
      using (SymmetricAlgorithm algorithm = new RijndaelManaged())
      using (FileStream source = File.OpenRead(sourcePath))
      using (FileStream target = File.Create(targetPath))
      using (var crypto = new CryptoStream(target, algorithm.CreateEncryptor(_key, _iv), CryptoStreamMode.Write))
      {
        source.CopyTo(crypto);
      }

      return true;
    }
  }
}
