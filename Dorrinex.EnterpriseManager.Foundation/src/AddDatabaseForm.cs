/*
 * Dialog for creating or editing a database entry. The constructor fills one text field per
 * property and marks name and data path as required. Uebernehmen writes all six fields back into
 * the same DatenbankInfo object, which Database exposes.
 */
using System.Drawing;
using DevExpress.XtraEditors;
using Dorrinex.EnterpriseManager.Foundation.Plugin;

namespace Dorrinex.EnterpriseManager.Foundation.UI
{
    /// <summary>
    /// Eigener Datenbankeintrag: ohne Eintrag wird ein neuer angelegt, sonst wird der übergebene
    /// bei OK an Ort und Stelle geändert. Database liefert den Eintrag.
    /// </summary>
    public class AddDatabaseForm : EintragForm
    {
        private readonly TextEdit textEditCustomName = new TextEdit();
        private readonly TextEdit textEditName = new TextEdit();
        private readonly TextEdit textEditServerName = new TextEdit();
        private readonly TextEdit textEditServerPfad = new TextEdit();
        private readonly TextEdit textEditAccessPfad = new TextEdit();
        private readonly TextEdit textEditDatenPfad = new TextEdit();

        public DatenbankInfo Database { get; private set; }

        /// <summary>
        /// Through ref, a caller that passes null receives the newly created object with IsCustom
        /// set. The title is chosen before that replacement, so a null entry gives the "hinzufügen"
        /// title.
        /// </summary>
        public AddDatabaseForm(ref DatenbankInfo database)
            : base(database == null ? "Datenbank hinzufügen" : "Datenbank bearbeiten", 110, new Size(460, 230))
        {
            if (database == null)
            {
                database = new DatenbankInfo { IsCustom = true };
            }
            Database = database;

            // Each row pairs a label with a field and its starting value; the rows appear in this
            // order.
            AddRow("Name", textEditCustomName, database.CustomName);
            AddRow("Interner Name", textEditName, database.Name);
            AddRow("Servername", textEditServerName, database.ServerName);
            AddRow("Serverpfad", textEditServerPfad, database.ServerPfad);
            AddRow("Accesspfad", textEditAccessPfad, database.AccessPfad);
            AddRow("Datenpfad", textEditDatenPfad, database.DatenPfad);
            SetPflichtfelder(textEditName, textEditDatenPfad);
        }

        /// <summary>
        /// Every property is overwritten with the field text, including empty fields. When editing,
        /// the caller's existing object is changed and no copy is made.
        /// </summary>
        protected override void Uebernehmen()
        {
            Database.CustomName = textEditCustomName.Text;
            Database.Name = textEditName.Text;
            Database.ServerName = textEditServerName.Text;
            Database.ServerPfad = textEditServerPfad.Text;
            Database.AccessPfad = textEditAccessPfad.Text;
            Database.DatenPfad = textEditDatenPfad.Text;
        }
    }
}
