using RConnect.Definitions;
using System;

namespace Common.Business.ReWe.ExportTool
{
    /// <summary>
    /// Wrapper for the connection to the BBS.
    /// </summary>
    public partial class DorrinexRConnect : IDisposable
    {
        #region Connection management

        private string _bbsUser;
        private string _bbsPw;

        /// <summary>
        /// New instances with always present bbsuser and bbspw
        /// </summary>
        public DorrinexRConnect(string bbsUser, string bbsPw)
        {
            _bbsUser = bbsUser;
            _bbsPw = bbsPw;
        }

        private IBOLibrary _connector = null;

        /// <summary>
        /// Der Connector, der zur Kommunikation mit der BBS verwendet wird.
        /// </summary>
        public IBOLibrary Connector
        {
            get
            {
                // The connection is opened lazily on first access and reused afterwards; Dispose
                // resets the field so a later access would open a new one.
                if (_connector == null)
                    _connector = ResourceConnection.ConnectToLibrary(ConnectionType, _bbsUser, _bbsPw);
                return _connector;
            }
        }

        /// <summary>
        /// Gibt den aktuell genutzten ConnectionType zurück.
        /// Bei einer Exception wird die Datenbankverbindung zurückgegeben.
        /// </summary>
        public static ResourceConnection.ConnectionType ConnectionType
        {
            get
            {
                try
                {
                    // Detection runs on every read of the property, so each access may hit the
                    // back end again.
                    ResourceConnection.DetectConnectionType();
                    // Falls back to the database connection when detection yields no type, the
                    // same result as when detection throws.
                    return ResourceConnection.CurrentConnectionType ?? ResourceConnection.ConnectionType.Database;
                }
                catch (Exception) { return ResourceConnection.ConnectionType.Database; }
            }
        }

        #endregion //Connection management
    }

    /// <summary>
    /// This class is used to dispose the BBS connection.
    /// </summary>
    public partial class DorrinexRConnect
    {
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_connector != null)
                {
                    // Close is only called on an open connector; Dispose runs either way and the
                    // field is cleared so a second Dispose does nothing.
                    if (_connector.IsOpen())
                        _connector.Close();
                    _connector.Dispose();
                    _connector = null;
                }
            }
        }

        /// <summary>
        /// Disposes the connection.
        /// </summary>
        public void Dispose()
        {
            Static.Trace.TraceInformation("BDVCustomFibu: Dispose().");
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
