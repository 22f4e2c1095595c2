/*
 * Holds one error from counting or encrypting: whether it concerns a folder or a file, the path it
 * came from, and its message text.
 */
namespace Dorrinex.EnterpriseManager.Plugins.DocumentEncryption
{
  public class ErrorMessage
  {
    public enum ErrorType
    {
      Ordner,
      Datei
    }

    public ErrorMessage(ErrorType type, string source, string message)
    {
      ErrType = type;
      Source = source;
      Message = message;
    }

    public string Source { get; set; }

    public string Message { get; set; }

    public ErrorType ErrType { get; set; }
  }
}
