using RConnect.Definitions;
using System;

namespace Common.App.Kanzlei.eEinspruch
{
    /// <summary>
    /// Verbindung zur Bibliothek des Back Office für einen Aufruf: wird beim ersten Zugriff geöffnet,
    /// mit Dispose geschlossen.
    /// </summary>
    internal class BoLibraryConnectionHelper : IDisposable
    {
        private IBOLibrary _boLibrary;

        public IBOLibrary BoLibrary
        {
            get
            {
                if (_boLibrary == null)
                    _boLibrary = ResourceConnection.ConnectToLibrary(ResourceConnection.DetectConnectionType(), null, null);
                return _boLibrary;
            }
        }

        public void Dispose()
        {
            if (_boLibrary != null)
            {
                if (_boLibrary.IsOpen())
                    _boLibrary.Close();
                _boLibrary.Dispose();
                _boLibrary = null;
            }
        }
    }
}
