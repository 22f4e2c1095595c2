/*
 * Dialog for creating or editing a server entry. The constructor fills the fields, with internal
 * name and address required. Uebernehmen copies the fields back into the same ServerInfo object.
 */
using System.Drawing;
using DevExpress.XtraEditors;
using Dorrinex.EnterpriseManager.Foundation.Plugin;

namespace Dorrinex.EnterpriseManager.Foundation.UI
{
    /// <summary>
    /// Eigener Servereintrag: ohne Eintrag wird ein neuer angelegt, sonst wird der übergebene
    /// bei OK an Ort und Stelle geändert. Server liefert den Eintrag.
    /// </summary>
    public class AddServerForm : EintragForm
    {
        private readonly TextEdit textEditCustomName = new TextEdit();
        private readonly TextEdit textEditName = new TextEdit();
        private readonly TextEdit textEditAddress = new TextEdit();

        public ServerInfo Server { get; private set; }

        /// <summary>
        /// For null, the caller's variable receives the new entry with IsCustom set, and the dialog
        /// shows the "hinzufügen" title.
        /// </summary>
        public AddServerForm(ref ServerInfo server)
            : base(server == null ? "Server hinzufügen" : "Server bearbeiten", 130, new Size(420, 140))
        {
            if (server == null)
            {
                server = new ServerInfo { IsCustom = true };
            }
            Server = server;

            AddRow("Bezeichnung", textEditCustomName, server.CustomName);
            AddRow("Interne Bezeichnung", textEditName, server.Name);
            AddRow("Adresse", textEditAddress, server.Address);
            SetPflichtfelder(textEditName, textEditAddress);
        }

        /// <summary>
        /// All three properties take the field text unchanged, even when it is empty.
        /// </summary>
        protected override void Uebernehmen()
        {
            Server.CustomName = textEditCustomName.Text;
            Server.Name = textEditName.Text;
            Server.Address = textEditAddress.Text;
        }
    }
}
