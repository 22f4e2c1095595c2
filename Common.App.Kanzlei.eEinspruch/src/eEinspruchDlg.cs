/*
 * A Windows Forms dialog for editing one electronic objection, with all controls built in code.
 * Every user edit goes through Geaendert, which copies the controls into the business object's
 * current Einspruch, marks the change and sends a clone to the check. The check's result comes
 * back through DeclareEvent as error or warning icons on the controls that Zeile registered for
 * each field code. The _laden flag must be set whenever code fills controls itself, so that those
 * fills do not count as edits. A second tab lists Einsprüche for a chosen selection; open, delete
 * and mark-done go through the business object, and then the list is reloaded.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

using RConnect.Definitions;
using RConnect.Definitions.Enums;
using RConnect.Definitions.Kanzlei;

namespace Common.App.Kanzlei.eEinspruch
{
    /// <summary>
    /// Dialog des elektronischen Einspruchs: Kanzlei, Standort, Mandant und Sachbearbeiter, die Felder des
    /// Einspruchs mit laufender Prüfung, Speichern (auch als Elster-Auftrag), Anschreiben und die Liste der Einsprüche.
    /// </summary>
    public partial class eEinspruchDlg : Form
    {
        /// <summary>
        /// The position in this array is the index in cbAdV, so "keine" gives false_, "beantragt"
        /// gives true_ and "versagt" gives versagt_. Its order must stay the same as the items on
        /// the AdV row. A value that is not in the array gives index -1 in Anzeigen, which leaves
        /// the combo box empty.
        /// </summary>
        private static readonly eEinspruchAussetzungstyp[] AdVWerte = { eEinspruchAussetzungstyp.false_, eEinspruchAussetzungstyp.true_, eEinspruchAussetzungstyp.versagt_ };

        /// <summary>
        /// Created with this dialog as owner. It holds the Einspruch being edited and does all
        /// lookups, saving and checks.
        /// </summary>
        private readonly eEinspruchBO _bo;
        /// <summary>
        /// Field code to control. Several codes can share one control, and a later registration of
        /// the same code replaces the earlier one.
        /// </summary>
        private readonly Dictionary<int, Control> _felder = new Dictionary<int, Control>();
        /// <summary>
        /// Runs parallel to the items of cbFinanzamt: item i is _finanzaemter[i], which lets the
        /// selection handler read the tax number by index.
        /// </summary>
        private List<SteuernummerFinanzamt> _finanzaemter = new List<SteuernummerFinanzamt>();
        /// <summary>
        /// Passed unchanged to GetEinspruchSelektion. It stays empty until the user confirms a
        /// choice in SelektionWaehlen.
        /// </summary>
        private string _selektion = string.Empty;
        /// <summary>
        /// True while code fills controls. Geaendert and the Kanzlei, Standort and Finanzamt
        /// handlers then do nothing.
        /// </summary>
        private bool _laden;
        /// <summary>
        /// Top of the next row on the field panel. Zeile moves it down by the field height plus 6.
        /// </summary>
        private int _y = 8;

        internal ComboBox cbKanzlei, cbStandort, cbVerwaltungsakt, cbZeitraum, cbAktenzeichentyp, cbFinanzamt;
        internal ComboBox cbEinspruchsfuehrer, cbEfAdressTyp, cbEmpfangsbevollmaechtigter, cbEbvAdressTyp, cbAdV;
        internal TextBox tbMandant, tbMitarbeiter, tbJahr, tbStichtag, tbBescheiddatum, tbSteuernummer, tbSchlagwort, tbBegruendung;
        internal Label lblMandant, lblMitarbeiter, lblStatus, lblMeldung, lblPruefung;
        internal CheckBox chkAdVAktiv;
        internal ListView lvEinsprueche;
        internal TabControl tabs;
        internal ErrorProvider epFehler, epWarnung;

        public eEinspruchDlg()
        {
            Text = "Elektronischer Einspruch";
            Size = new Size(760, 720);
            // Created before the controls, but first used by Neu at the end of the constructor,
            // once every control exists.
            _bo = new eEinspruchBO(this);
            epFehler = new ErrorProvider { BlinkStyle = ErrorBlinkStyle.NeverBlink };
            // A second provider with the warning icon lets a warning and an error appear on the
            // same control at once.
            epWarnung = new ErrorProvider { BlinkStyle = ErrorBlinkStyle.NeverBlink, Icon = SystemIcons.Warning };

            var felder = new Panel { Dock = DockStyle.Fill, AutoScroll = true };
            Zeile(felder, "Kanzlei", cbKanzlei = Auswahl(), null);
            Zeile(felder, "Standort", cbStandort = Auswahl(), null);
            Zeile(felder, "Mandant", tbMandant = new TextBox(), Knopf("…", MandantWaehlen), lblMandant = new Label { AutoSize = true },
                eEinspruchBO.FieldCodes.MANDANTNUMMER);
            Zeile(felder, "Sachbearbeiter", tbMitarbeiter = new TextBox(), Knopf("…", MitarbeiterWaehlen), lblMitarbeiter = new Label { AutoSize = true });
            Zeile(felder, "Verwaltungsakt", cbVerwaltungsakt = Auswahl(Enum.GetValues(typeof(eEinspruchType))), null, null, eEinspruchBO.FieldCodes.VERWALTUNGSAKT);
            Zeile(felder, "Veranlagungsjahr", tbJahr = new TextBox(), null, null, eEinspruchBO.FieldCodes.VERANLAGUNGSJAHR);
            // Items are "" and then "01" to "12" and "41" to "44". Geaendert parses them back to
            // ints, so "03" becomes 3 and "" becomes null.
            Zeile(felder, "Zeitraum", cbZeitraum = Auswahl(new[] { "" }.Concat(Enumerable.Range(1, 12).Concat(Enumerable.Range(41, 4)).Select(z => z.ToString("D2")))), null, null, eEinspruchBO.FieldCodes.ZEITRAUM);
            Zeile(felder, "Stichtag (TT.MM.JJJJ)", tbStichtag = new TextBox(), null, null, eEinspruchBO.FieldCodes.STICHTAG);
            Zeile(felder, "Bescheiddatum (TT.MM.JJJJ)", tbBescheiddatum = new TextBox(), null, null, eEinspruchBO.FieldCodes.BESCHEIDDATUM);
            Zeile(felder, "Aktenzeichen", cbAktenzeichentyp = Auswahl(Enum.GetValues(typeof(eEinspruchsAktenzeichentyp))), null);
            // One text box carries three field codes, so a check message for any of them shows on
            // tbSteuernummer.
            Zeile(felder, "Steuernummer / Aktenzeichen", tbSteuernummer = new TextBox(), null, null, eEinspruchBO.FieldCodes.STEUERNUMMER,
                eEinspruchBO.FieldCodes.EINHEITSWERTAKTENZEICHEN, eEinspruchBO.FieldCodes.BEDARFSBEWERTUNGSAKTENZEICHEN);
            // Unlike the other combo boxes it is not a DropDownList, so a Finanzamt that is not in
            // the list can be typed in. Geaendert reads its Text.
            Zeile(felder, "Finanzamt", cbFinanzamt = new ComboBox(), null, null, eEinspruchBO.FieldCodes.FINANZAMT);
            Zeile(felder, "Einspruchsführer", cbEinspruchsfuehrer = Auswahl(Enum.GetValues(typeof(eEinspruchsBeteiligte))), null, null,
                eEinspruchBO.FieldCodes.EINSPRUCHSFUEHRER, eEinspruchBO.FieldCodes.EHEGATTE);
            Zeile(felder, "Anschrift Einspruchsführer", cbEfAdressTyp = Auswahl(Enum.GetValues(typeof(eEinspruchsAdressTyp))), null);
            Zeile(felder, "Empfangsbevollmächtigter", cbEmpfangsbevollmaechtigter = Auswahl(Enum.GetValues(typeof(eEinspruchsBeteiligte))), null, null,
                eEinspruchBO.FieldCodes.EMPFANGSBEVOLLMAECHTIGTEN);
            Zeile(felder, "Anschrift Empfangsbevollm.", cbEbvAdressTyp = Auswahl(Enum.GetValues(typeof(eEinspruchsAdressTyp))), null);
            // The item order must match AdVWerte.
            Zeile(felder, "Aussetzung der Vollziehung", cbAdV = Auswahl(new[] { "keine", "beantragt", "versagt" }), null, null, eEinspruchBO.FieldCodes.ADV);
            Zeile(felder, "Schlagwort", tbSchlagwort = new TextBox(), chkAdVAktiv = new CheckBox { Text = "AdV", AutoSize = true });
            Zeile(felder, "Begründung", tbBegruendung = new TextBox { Multiline = true, Height = 80, ScrollBars = ScrollBars.Vertical }, null, null,
                eEinspruchBO.FieldCodes.BEGRUENDUNG);
            Zeile(felder, "Status", lblStatus = new Label { AutoSize = true }, null);
            Zeile(felder, "Prüfung", lblPruefung = new Label { AutoSize = true, ForeColor = Color.DarkRed, MaximumSize = new Size(460, 0) }, null);
            Zeile(felder, "", lblMeldung = new Label { AutoSize = true, MaximumSize = new Size(460, 0) }, null);
            // Validated fires after focus leaves the box, so the lookup runs once per entry and
            // not on every keystroke.
            tbMandant.Validated += (s, e) => MandantSetzen();
            tbMitarbeiter.Validated += (s, e) => MitarbeiterSetzen();
            cbKanzlei.SelectedIndexChanged += (s, e) => { if (!_laden) KanzleiSetzen(cbKanzlei.SelectedIndex); };
            // Geaendert runs only when SetStandort reports true.
            cbStandort.SelectedIndexChanged += (s, e) => { if (!_laden && _bo.SetStandort(cbStandort.SelectedIndex)) Geaendert(); };
            cbFinanzamt.SelectedIndexChanged += (s, e) =>
            {
                // The index is checked against the list because the combo box also accepts typed
                // text. Setting the tax number fires TextChanged on tbSteuernummer, and that runs
                // Geaendert.
                if (!_laden && cbFinanzamt.SelectedIndex >= 0 && cbFinanzamt.SelectedIndex < _finanzaemter.Count)
                    tbSteuernummer.Text = _finanzaemter[cbFinanzamt.SelectedIndex].Steuernummer;
            };
            // A combo box raises both TextChanged and SelectedIndexChanged, so one edit can run
            // Geaendert more than once. Each run rebuilds the Einspruch from all controls again.
            foreach (var c in new Control[] { tbJahr, tbStichtag, tbBescheiddatum, tbSteuernummer, cbFinanzamt, tbSchlagwort, tbBegruendung, cbVerwaltungsakt,
                cbZeitraum, cbAktenzeichentyp, cbEinspruchsfuehrer, cbEfAdressTyp, cbEmpfangsbevollmaechtigter, cbEbvAdressTyp, cbAdV, chkAdVAktiv })
            {
                c.TextChanged += (s, e) => Geaendert();
                if (c is ComboBox)
                    ((ComboBox)c).SelectedIndexChanged += (s, e) => Geaendert();
            }
            // A check box raises TextChanged only when its caption changes, so ticking it needs
            // CheckedChanged.
            chkAdVAktiv.CheckedChanged += (s, e) => Geaendert();

            var knoepfe = Leiste(Knopf("Neu", () => Neu()), Knopf("Aus Bescheid…", BescheidWaehlen), Knopf("Dokument…", DokumentWaehlen),
                Knopf("Speichern", () => Speichern(false)), Knopf("Als Elster-Auftrag speichern", () => Speichern(true)),
                Knopf("Anschreiben", () => Anschreiben()));
            lvEinsprueche = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, HideSelection = false };
            // The column order must match the order of the subitems that ListeLaden writes.
            foreach (var spalte in new[] { "Nr", "Mandant", "Verwaltungsakt", "Jahr", "Status", "Erledigt", "Standort", "Sachbearbeiter" })
                lvEinsprueche.Columns.Add(spalte, 90);
            lvEinsprueche.DoubleClick += (s, e) => Oeffnen();
            var listenKnoepfe = Leiste(Knopf("Auswahl…", SelektionWaehlen), Knopf("Aktualisieren", ListeLaden), Knopf("Öffnen", Oeffnen),
                Knopf("Löschen", () => Loeschen()), Knopf("Erledigt", () => Erledigt()));

            tabs = new TabControl { Dock = DockStyle.Fill };
            tabs.TabPages.Add(new TabPage("Einspruch"));
            tabs.TabPages.Add(new TabPage("Einsprüche"));
            tabs.TabPages[0].Controls.AddRange(new Control[] { felder, knoepfe });
            tabs.TabPages[1].Controls.AddRange(new Control[] { lvEinsprueche, listenKnoepfe });
            // The list is reloaded every time the second tab is selected, so it reflects saves
            // made on the first tab.
            tabs.SelectedIndexChanged += (s, e) => { if (tabs.SelectedIndex == 1) ListeLaden(); };
            Controls.Add(tabs);

            // Creates and shows the first Einspruch. It needs all controls above to exist already.
            Neu();
        }

        internal eEinspruchBO Geschaeftsobjekt
        {
            get { return _bo; }
        }

        #region Aufbau
        private ComboBox Auswahl(System.Collections.IEnumerable werte = null)
        {
            // DropDownList allows only listed items, so SelectedItem and SelectedIndex are always
            // one of them or empty.
            var cb = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 280 };
            if (werte != null)
                cb.Items.AddRange(werte.Cast<object>().ToArray());
            return cb;
        }

        private Button Knopf(string text, Action aktion)
        {
            var b = new Button { Text = text, AutoSize = true, MinimumSize = new Size(30, 0) };
            b.Click += (s, e) => aktion();
            return b;
        }

        private FlowLayoutPanel Leiste(params Control[] knoepfe)
        {
            var leiste = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true };
            leiste.Controls.AddRange(knoepfe);
            return leiste;
        }

        /// <summary>Eine Zeile: Beschriftung, Feld (rechts daneben die Symbole der Prüfung), Zusätze.</summary>
        private void Zeile(Panel tabelle, string text, Control feld, Control zusatz, Control zusatz2 = null, params eEinspruchBO.FieldCodes[] codes)
        {
            // Label at x 10, field at x 190 with width 280, extras from x 500. The gap from 470 to
            // 500 is where the error providers put their icons.
            tabelle.Controls.Add(new Label { Text = text, AutoSize = true, Location = new Point(10, _y + 3) });
            feld.SetBounds(190, _y, 280, feld.Height);
            tabelle.Controls.Add(feld);
            int x = 500;
            foreach (var c in new[] { zusatz, zusatz2 }.Where(c => c != null))
            {
                c.Location = new Point(x, _y);
                tabelle.Controls.Add(c);
                x += c.Width + 6;
            }
            // For example, a field of height 23 on a row starting at _y 8 moves _y to 37.
            _y += feld.Height + 6;
            foreach (var code in codes)
                _felder[(int)code] = feld;
        }
        #endregion

        #region Einspruch anzeigen und übernehmen
        private IeEinspruch Esp
        {
            // Read on each use, because GetNewEinspruch and GetEinspruch replace the business
            // object's Einspruch.
            get { return _bo.Einspruch; }
        }

        /// <summary>Zeigt den Einspruch des Geschäftsobjekts und startet die Prüfung.</summary>
        internal void Anzeigen()
        {
            // Stops every assignment below from running Geaendert and marking the new Einspruch as
            // changed. It is reset before Pruefen.
            _laden = true;
            var kanzleien = new List<string>();
            // Fills the names and returns the index to select. Neu treats a negative index as no
            // Kanzlei.
            int kanzlei = _bo.GetKanzleiAuswahl(kanzleien);
            cbKanzlei.Items.Clear();
            cbKanzlei.Items.AddRange(kanzleien.ToArray());
            cbKanzlei.SelectedIndex = kanzlei;
            // Ein gespeicherter Einspruch bleibt in seiner Kanzlei: gespeichert würde er sonst ein zweites Mal, in der anderen.
            cbKanzlei.Enabled = Esp.EinspruchsNr == 0;
            var standorte = new List<string>();
            int standort = _bo.GetStandortAuswahl(standorte);
            cbStandort.Items.Clear();
            cbStandort.Items.AddRange(standorte.ToArray());
            cbStandort.SelectedIndex = standorte.Count > 0 ? standort : -1;
            // Called directly because the Standort handler is muted by _laden. The standort index
            // is raised to at least 0.
            _bo.SetStandort(Math.Max(standort, 0));
            tbMandant.Text = Esp.MandantNr == 0 ? "" : Esp.MandantNr.ToString();
            string name;
            lblMandant.Text = _bo.GetMandantenName(Esp.MandantNr, out name) ? name : "";
            // While _laden is true, FinanzaemterLaden keeps the current text and does not pick the
            // first Finanzamt.
            FinanzaemterLaden();
            tbMitarbeiter.Text = Esp.Mitarbeiter == null ? "" : Esp.Mitarbeiter.MitarbeiterNr.ToString();
            lblMitarbeiter.Text = Esp.Mitarbeiter == null ? "" : _bo.LoadMitarbeiternameFromCache(Esp.Mitarbeiter);
            cbVerwaltungsakt.SelectedItem = Esp.Verwaltungsakt;
            tbJahr.Text = Esp.Veranlagungsjahr == 0 ? "" : Esp.Veranlagungsjahr.ToString();
            // Formatted to match the items, so 3 selects "03" and null selects "".
            cbZeitraum.SelectedItem = Esp.Zeitraum == null ? "" : Esp.Zeitraum.Value.ToString("D2");
            tbStichtag.Text = Datum(Esp.Stichdatum);
            tbBescheiddatum.Text = Datum(Esp.Bescheiddatum);
            cbAktenzeichentyp.SelectedItem = Esp.Aktenzeichentyp;
            tbSteuernummer.Text = Esp.Steuernummer;
            cbFinanzamt.Text = Esp.Finanzamt;
            cbEinspruchsfuehrer.SelectedItem = Esp.Einspruchsfuehrer;
            cbEfAdressTyp.SelectedItem = Esp.EinspruchsfuehrerAdressTyp;
            cbEmpfangsbevollmaechtigter.SelectedItem = Esp.Emfangsbevollmaechtigter;
            cbEbvAdressTyp.SelectedItem = Esp.EmfangsbevollmaechtigterAdressTyp;
            cbAdV.SelectedIndex = Array.IndexOf(AdVWerte, Esp.AussetzungVollziehung);
            // Only the first Begründung is shown. Geaendert rebuilds the list with at most this
            // one entry.
            var begr = Esp.Begruendungen.FirstOrDefault();
            tbSchlagwort.Text = begr == null ? "" : begr.Schlagwort;
            tbBegruendung.Text = begr == null ? "" : begr.Text;
            chkAdVAktiv.Checked = begr != null && begr.AdV == true;
            // A new Einspruch shows "Neuer Einspruch" directly followed by the mapped status. A
            // saved one shows "Einspruch 12: " plus the status, then ", erledigt" and the order
            // date if they apply.
            lblStatus.Text = string.Format("{0}{1}{2}{3}", Esp.EinspruchsNr == 0 ? "Neuer Einspruch" : "Einspruch " + Esp.EinspruchsNr + ": ", _bo.MapStatus(Esp.Einspruchstatus),
                Esp.Einspruchstatusinfo == eEinspruchMerker.Erledigt ? ", erledigt" : "",
                Esp.Auftrag == null ? "" : string.Format(", Elster-Auftrag vom {0:dd.MM.yyyy}", Esp.Auftrag.AuftragDatum));
            _laden = false;
            // Runs after _laden is reset, so the check sees the fully loaded Einspruch.
            Pruefen();
        }

        private static string Datum(DateTime? datum)
        {
            // Invariant culture keeps the dots as separators whatever the user's culture is.
            return datum == null ? "" : datum.Value.ToString("dd.MM.yyyy", CultureInfo.InvariantCulture);
        }

        private static DateTime? Datum(string text)
        {
            DateTime datum;
            // Accepts a one- or two-digit day and month with a four-digit year. Anything else,
            // including an empty field, gives null and clears the date.
            return DateTime.TryParseExact(text.Trim(), "d.M.yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out datum) ? datum : (DateTime?)null;
        }

        /// <summary>Übernimmt die Felder in den Einspruch, vermerkt die Änderung und prüft.</summary>
        private void Geaendert()
        {
            if (_laden)
                return;
            int jahr, zeitraum;
            // No selection gives Keiner.
            Esp.Verwaltungsakt = cbVerwaltungsakt.SelectedItem is eEinspruchType ? (eEinspruchType)cbVerwaltungsakt.SelectedItem : eEinspruchType.Keiner;
            // Text that is not a number gives 0, and Anzeigen shows 0 as an empty field.
            Esp.Veranlagungsjahr = int.TryParse(tbJahr.Text, out jahr) ? jahr : 0;
            Esp.Zeitraum = int.TryParse(cbZeitraum.Text, out zeitraum) ? zeitraum : (int?)null;
            Esp.Stichdatum = Datum(tbStichtag.Text);
            Esp.Bescheiddatum = Datum(tbBescheiddatum.Text);
            // The items come from Enum.GetValues, so casting the index gives the right value only
            // while the enum's values run 0, 1, 2 with no gaps. No selection (-1) gives value 0.
            Esp.Aktenzeichentyp = (eEinspruchsAktenzeichentyp)Math.Max(cbAktenzeichentyp.SelectedIndex, 0);
            Esp.Steuernummer = tbSteuernummer.Text;
            Esp.Finanzamt = cbFinanzamt.Text;
            Esp.Einspruchsfuehrer = (eEinspruchsBeteiligte)Math.Max(cbEinspruchsfuehrer.SelectedIndex, 0);
            Esp.EinspruchsfuehrerAdressTyp = (eEinspruchsAdressTyp)Math.Max(cbEfAdressTyp.SelectedIndex, 0);
            Esp.Emfangsbevollmaechtigter = (eEinspruchsBeteiligte)Math.Max(cbEmpfangsbevollmaechtigter.SelectedIndex, 0);
            Esp.EmfangsbevollmaechtigterAdressTyp = (eEinspruchsAdressTyp)Math.Max(cbEbvAdressTyp.SelectedIndex, 0);
            // No selection (-1) falls back to index 0, which is false_.
            Esp.AussetzungVollziehung = AdVWerte[Math.Max(cbAdV.SelectedIndex, 0)];
            Esp.KanzleiStandortNr = (int)_bo.CurrentStandortNr;
            Esp.Begruendungen.Clear();
            // An entry is added only if Schlagwort or text is filled in. The AdV box alone adds
            // nothing.
            if (tbSchlagwort.Text.Length > 0 || tbBegruendung.Text.Length > 0)
                Esp.Begruendungen.Add(new Begruendung { Schlagwort = tbSchlagwort.Text, Text = tbBegruendung.Text, AdV = chkAdVAktiv.Checked });
            _bo.MarkChange();
            Pruefen();
        }

        /// <summary>Startet die Prüfung auf einer Kopie des Einspruchs; das Ergebnis kommt über DeclareEvent.</summary>
        internal void Pruefen()
        {
            // The check works on a clone, so later edits do not change the data it is checking.
            // Its result arrives in DeclareEvent.
            _bo.StartCheckRequest((IeEinspruch)Esp.Clone());
        }

        /// <summary>Zeigt die Meldungen der Prüfung je Feld: Fehler- oder Warnsymbol; andere Meldungen unter den Feldern.</summary>
        public void DeclareEvent(object sender, eEinspruchEventArgs e)
        {
            var args = e as eEinspruchEventSpecificArgs<Dictionary<int, string>>;
            // Only the icon event with a dictionary is handled. A result that arrives after the
            // dialog is closed is dropped.
            if (IsDisposed || args == null || args.Type != eEinspruchEventArgs.EventType._SETSTOPICONS)
                return;
            // All icons are cleared first, so fields that are now correct lose their old messages.
            foreach (var c in _felder.Values)
            {
                epFehler.SetError(c, "");
                epWarnung.SetError(c, "");
            }
            var sonstige = new List<string>();
            foreach (var meldung in args.Data)
            {
                Control c;
                // Warnings lose the "WARNING:" prefix, and a later one replaces an earlier one on
                // the same control. Errors pile up with line breaks, so errors for STEUERNUMMER
                // and EINHEITSWERTAKTENZEICHEN both show on tbSteuernummer. Trim removes the
                // leading line break of the first error.
                bool warnung = meldung.Value.StartsWith("WARNING:");
                if (!_felder.TryGetValue(meldung.Key, out c))
                    sonstige.Add(meldung.Value);
                else if (warnung)
                    epWarnung.SetError(c, meldung.Value.Substring("WARNING:".Length));
                else
                    epFehler.SetError(c, (epFehler.GetError(c) + "\n" + meldung.Value).Trim());
            }
            // Messages whose code has no registered control are listed under the fields.
            lblPruefung.Text = string.Join("\n", sonstige);
        }
        #endregion

        #region Kanzlei, Mandant, Sachbearbeiter
        /// <summary>
        /// Order matters. The Kanzlei is switched first, then its Standorte are loaded, then the
        /// Sachbearbeiter is looked up in the new Kanzlei, and Geaendert copies the fields and
        /// starts the check.
        /// </summary>
        private void KanzleiSetzen(int index)
        {
            _bo.SetKanzlei(index);
            Esp.KanzleiNr = _bo.CurrentKanzleiNr;
            var standorte = new List<string>();
            int standort = _bo.GetStandortAuswahl(standorte);
            // Mutes the Standort handler during the refill. SetStandort is called explicitly
            // afterwards.
            _laden = true;
            cbStandort.Items.Clear();
            cbStandort.Items.AddRange(standorte.ToArray());
            cbStandort.SelectedIndex = standorte.Count > 0 ? standort : -1;
            _laden = false;
            _bo.SetStandort(Math.Max(standort, 0));
            // Der Sachbearbeiter gilt unter seiner Nummer in der neuen Kanzlei; hat sie ihn nicht, entfällt er.
            MitarbeiterSetzen();
            if (Esp.Mitarbeiter == null)
                tbMitarbeiter.Text = "";
            Geaendert();
        }

        /// <summary>Mandant nach Nummer; der Client führt ihn zusätzlich unter seiner Id.</summary>
        internal void MandantSetzen()
        {
            uint nr;
            string name = string.Empty;
            int id = 0;
            MandantenType typ;
            // A number that does not parse leaves found false and name empty, and the Mandant
            // becomes 0.
            bool gefunden = uint.TryParse(tbMandant.Text, out nr) && _bo.CheckMandant(nr, out name, out id, out typ);
            // Ein anderer Mandant bringt seine eigenen Finanzämter und Steuernummern mit.
            if (Esp.MandantNr != (gefunden ? (int)nr : 0))
                cbFinanzamt.Text = tbSteuernummer.Text = "";
            Esp.MandantNr = gefunden ? (int)nr : 0;
            Esp.MandantId = gefunden ? id : 0;
            lblMandant.Text = name;
            // With the Finanzamt cleared and _laden false, FinanzaemterLaden selects the first
            // Finanzamt. Its selection handler then fills the tax number.
            FinanzaemterLaden();
            Geaendert();
        }

        private void FinanzaemterLaden()
        {
            List<SteuernummerFinanzamt> liste;
            // A failed lookup or a null list gives an empty list, so the index checks against
            // Count still hold.
            _finanzaemter = _bo.GetFinanzaemterDesMandanten(Esp.MandantNr, out liste) && liste != null ? liste : new List<SteuernummerFinanzamt>();
            // Keeps the caller's flag. Anzeigen calls this with _laden true, and it must still be
            // true afterwards.
            bool laden = _laden;
            _laden = true;
            // The text is saved and restored around the refill, so a typed Finanzamt that is not
            // in the new list survives.
            string fa = cbFinanzamt.Text;
            cbFinanzamt.Items.Clear();
            cbFinanzamt.Items.AddRange(_finanzaemter.Select(f => (object)f.Finanzamt).ToArray());
            cbFinanzamt.Text = fa;
            _laden = laden;
            // The first Finanzamt is picked only when the user has not typed one and nothing is
            // being loaded.
            if (!_laden && string.IsNullOrEmpty(fa) && _finanzaemter.Count > 0)
                cbFinanzamt.SelectedIndex = 0;
        }

        internal void MitarbeiterSetzen()
        {
            uint nr;
            string name = string.Empty;
            bool gefunden = uint.TryParse(tbMitarbeiter.Text, out nr) && _bo.CheckMitarbeiter(nr, out name);
            // The Zuständigkeit records the current Kanzlei together with the number.
            Esp.Mitarbeiter = gefunden ? new Zustaendigkeit { KanzleiNr = _bo.CurrentKanzleiNr, MitarbeiterNr = (int)nr } : null;
            lblMitarbeiter.Text = gefunden ? name : "";
            // Unlike MandantSetzen, it copies no other fields and starts no check.
            _bo.MarkChange(false);
        }

        private void MandantWaehlen()
        {
            uint nr;
            string name;
            int id;
            MandantenType typ;
            // The picker gets this window's handle. On success the number goes through the same
            // path as a typed entry.
            if (_bo.SelectMandant(Handle, out nr, out name, out id, out typ))
            {
                tbMandant.Text = nr.ToString();
                MandantSetzen();
            }
        }

        private void MitarbeiterWaehlen()
        {
            int nr;
            string name;
            if (_bo.SelectMitarbeiter(Handle, Esp.MandantNr, out nr, out name))
            {
                tbMitarbeiter.Text = nr.ToString();
                MitarbeiterSetzen();
            }
        }

        private void DokumentWaehlen()
        {
            string link, typ, titel;
            if (_bo.SelectNewDocument(Handle, 0, Esp.MandantNr, Esp.Verwaltungsakt, out link, out typ, out titel))
                tbBegruendung.AppendText(string.Format("{0}Anlage: {1} ({2})", tbBegruendung.Text.Length > 0 ? Environment.NewLine : "", titel, link));
        }
        #endregion

        #region Aufträge
        /// <summary>Neuer Einspruch der aktuellen Kanzlei, mit fristenkontrollNr zum Bescheid des Fristenkontrollbuchs.</summary>
        internal void Neu(int fristenkontrollNr = 0)
        {
            // Called with a throwaway list only to learn whether any Kanzlei exists.
            if (_bo.GetKanzleiAuswahl(new List<string>()) < 0)
            {
                lblMeldung.Text = "Keine Kanzlei vorhanden.";
                return;
            }
            // Cleared before the Einspruch is replaced, then the new one is displayed.
            _bo.ClearChangeFlag();
            _bo.GetNewEinspruch(_bo.CurrentKanzleiNr, fristenkontrollNr);
            Anzeigen();
            lblMeldung.Text = "";
        }

        private void BescheidWaehlen()
        {
            int nr;
            // Only a confirmed choice starts a new Einspruch linked to that entry.
            if (_bo.SelectFristenbuchAuswahl(Handle, Esp.MandantNr, out nr))
                Neu(nr);
        }

        /// <summary>Speichert; mit elsterAuftrag wird der Elster-Auftrag neu erstellt.</summary>
        internal bool Speichern(bool elsterAuftrag)
        {
            var fehler = new List<Tuple<int, int, string>>();
            bool ok = _bo.SaveEinspruch(true, fehler, elsterAuftrag);
            // Shown again only on success, to show the new number and status. On failure the
            // fields stay as they were.
            if (ok)
                Anzeigen();
            // Only the message text of each error is shown.
            lblMeldung.Text = ok ? "Gespeichert." : "Nicht gespeichert. " + string.Join("\n", fehler.Select(f => f.Item3));
            return ok;
        }

        internal bool Anschreiben()
        {
            bool ok = _bo.StartAnschreiben();
            lblMeldung.Text = ok ? "Anschreiben erstellt." : "Das Anschreiben konnte nicht erstellt werden (Einspruch gespeichert?).";
            return ok;
        }
        #endregion

        #region Liste
        private void SelektionWaehlen()
        {
            string selektion;
            // The current selection is passed in as the starting value and replaced only if the
            // user confirms.
            if (_bo.SelectEinspruchAuswahl(Handle, 0, _selektion, out selektion))
            {
                _selektion = selektion;
                ListeLaden();
            }
        }

        internal void ListeLaden()
        {
            lvEinsprueche.Items.Clear();
            foreach (var esp in _bo.GetEinspruchSelektion(_selektion))
            {
                string mandant;
                // The return value is not checked. The name shown is whatever the lookup writes
                // out.
                _bo.GetMandantenName(esp.MandantNr, out mandant);
                lvEinsprueche.Items.Add(new ListViewItem(new[] { esp.EinspruchsNr.ToString(), mandant, esp.Verwaltungsakt.ToString(), esp.Veranlagungsjahr.ToString(),
                    _bo.MapStatus(esp.Einspruchstatus), esp.Einspruchstatusinfo == eEinspruchMerker.Erledigt ? "ja" : "",
                    _bo.LoadStandortnameFromCache(esp.KanzleiNr, (uint)esp.KanzleiStandortNr), esp.Mitarbeiter == null ? "" : _bo.LoadMitarbeiternameFromCache(esp.Mitarbeiter) })
                {
                    // Markierte reads this tuple back, and Loeschen compares it with the open
                    // Einspruch.
                    Tag = Tuple.Create(esp.KanzleiNr, esp.EinspruchsNr)
                });
                // Each entry is disposed once its columns are read. Only the tuple in Tag is kept.
                esp.Dispose();
            }
        }

        private List<Tuple<uint, int>> Markierte()
        {
            // Items without a Tuple<uint, int> in Tag would fail this cast. ListeLaden sets it on
            // every item.
            return lvEinsprueche.SelectedItems.Cast<ListViewItem>().Select(i => (Tuple<uint, int>)i.Tag).ToList();
        }

        internal void Oeffnen()
        {
            var markiert = Markierte();
            // Only the first marked item is opened, looked up by its number.
            if (markiert.Count > 0 && _bo.GetEinspruch(markiert[0].Item2) != null)
            {
                _bo.ClearChangeFlag();
                Anzeigen();
                tabs.SelectedIndex = 0;
            }
        }

        internal int Loeschen()
        {
            var markiert = Markierte();
            int rc = _bo.DeleteEinsprueche(markiert);
            // Der gelöschte Einspruch bleibt nicht im Formular, sonst speicherte ihn "Speichern" wieder.
            if (markiert.Contains(Tuple.Create(Esp.KanzleiNr, Esp.EinspruchsNr)))
                Neu();
            ListeLaden();
            return rc;
        }

        internal int Erledigt()
        {
            int rc = _bo.SetEinspruecheErledigt(Markierte());
            ListeLaden();
            return rc;
        }
        #endregion

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            _bo.CanClose(true);
            // OK if the business object reports that something was written during the dialog,
            // otherwise Cancel.
            DialogResult = _bo.WasWritten ? DialogResult.OK : DialogResult.Cancel;
            base.OnFormClosing(e);
        }
    }
}
