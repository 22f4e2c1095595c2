/*
 * Backs the objection dialog. It keeps the list of offices and the current objection, and it
 * loads, creates, saves, deletes and marks objections as done through a backend library
 * connection. It also turns an objection into an XML document packed into an inactive ELSTER
 * order. Most calls act on the office at _currentKanzleiIndex, which LoadKanzleien sets to 0 on
 * first load and which GetNewEinspruch, GetEinspruch, SetKanzleiContext and SetKanzlei move, so
 * offices must be loaded before the index-based members run. Every backend connection is opened
 * under _boLibLock, and the bits MarkChange sets in _changeFlag decide whether SaveEinspruch
 * rebuilds the order and stores the objection. Plausibility checks run one at a time on worker
 * threads and report to the dialog on the UI thread, where ExtractFieldname maps validator
 * messages to dialog field codes.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;

using Dorrinex.ModelSystem.Contracts.Core;
using Dorrinex.ModelSystem.Runtime.Core;

using RConnect.Definitions;
using RConnect.Definitions.Enums;
using RConnect.Definitions.Kanzlei;

namespace Common.App.Kanzlei.eEinspruch
{
    /// <summary>
    /// One instance serves one dialog: results of background checks go back to that dialog through
    /// DeclareEvent, and the office, client and staff caches below live as long as this object.
    /// </summary>
    class eEinspruchBO
    {
        #region Implementation

        /// <summary>
        /// Per-office cache entry; the two list fields stay null until first needed and are then
        /// filled lazily, once per office, by the location and staff lookups.
        /// </summary>
        private class KanzleiContext
        {

            /// <summary>
            /// Pot id of the office; objections, delete and status requests and the public
            /// CurrentKanzleiNr identify an office by this value rather than by _kanzleinr.
            /// </summary>
            public uint _topfId;
            /// <summary>
            /// Number passed to GetKanzlei for every backend call about this office: the office's
            /// Nr in the client environment, its KanzleiId (or 1 when that is null) on the server.
            /// </summary>
            public uint _kanzleinr;
            /// <summary>
            /// Display name returned by GetKanzleiAuswahl and LoadKanzleinameFromCache and written
            /// as the data supplier of the order in FillAuftrag.
            /// </summary>
            public String _kanzleiname;
            /// <summary>
            /// Starts at UInt32.MaxValue, meaning no location chosen; GetStandortAuswahl and
            /// SetStandort set it, and the server-side office address block looks up the location
            /// name by it.
            /// </summary>
            public uint _currentStandortNr;
            /// <summary>
            /// Pairs of location name and location number as returned by GetStandortListe; null
            /// until GetStandortAuswahl or LoadStandortnameFromCache loads it.
            /// </summary>
            public List<Tuple<String, uint>> _lstStandorte;
            /// <summary>
            /// Pairs of display name and staff number. CheckMitarbeiter stores first and last name,
            /// LoadMitarbeiternameFromCache the short name, and each returns whatever entry the
            /// other stored first for that number.
            /// </summary>
            public List<Tuple<string, int>> _lstMitarbeiter;
        };
        /// <summary>
        /// Passed to AddNewAuftrag together with subject area, client number and assessment year
        /// whenever an order is built, both for saving and for validation only.
        /// </summary>
        private const int IID_Elsterauftrag = 1001;
        /// <summary>
        /// This constant and the five after it are keys of the DataString dictionary filled in
        /// FillAuftrag; they are distinct, so the Dictionary.Add calls there never meet a duplicate
        /// key.
        /// </summary>
        private const int ID_DATENART = 1026;
        private const int ID_EMPFAENGERP = 1032;
        private const int ID_EMPFAENGER = 1033;
        private const int ID_DATENLIEFERANT = 1030;
        private const int ID_ZEITRAUM = 11005;
        private const int ID_VERWALTUNGSAKT = 11034;
        /// <summary>
        /// Filled once by LoadKanzleien and never emptied; its order is the order of the names
        /// returned by GetKanzleiAuswahl and of the indexes accepted by SetKanzlei.
        /// </summary>
        private List<KanzleiContext> _lstKanzleien;

        /// <summary>
        /// The objection the dialog edits. GetNewEinspruch and GetEinspruch dispose the previous
        /// instance before replacing it; several members read it without a null check, so one must
        /// be loaded first.
        /// </summary>
        private IeEinspruch _einspruch;
        /// <summary>
        /// -1 until LoadKanzleien has received offices; while it is -1 every
        /// _lstKanzleien[_currentKanzleiIndex] access throws ArgumentOutOfRangeException.
        /// </summary>
        private int _currentKanzleiIndex;

        /// <summary>
        /// Cache of tax office lists keyed by client number; only non-empty lists are stored, so an
        /// empty answer is fetched from the backend again next time.
        /// </summary>
        private Dictionary<int, List<SteuernummerFinanzamt>> _MdtFinanzaemter;
        /// <summary>
        /// Cache of client short names keyed by client number, filled by GetMandantenName.
        /// </summary>
        private Dictionary<int, String> _MdtMandantname;

        /// <summary>
        /// Source of the selection dialogs; when it is null GetPicker returns null and every Select
        /// method returns false without showing anything.
        /// </summary>
        private IObjectPickerProvider _pickerProvider;

        /// <summary>
        /// Null until GetUmgebung first asks the backend; afterwards the cached value is returned
        /// without opening a connection.
        /// </summary>
        private Implementierung? _environment;

        /// <summary>
        /// Bit flags combined into _changeFlag; CHANGED_AUFTRAG is the higher bit, which HasChanged
        /// and SaveEinspruch rely on when comparing with &gt;=.
        /// </summary>
        private const int CHANGED_GENERAL = 1;
        private const int CHANGED_AUFTRAG = 2;
        /// <summary>
        /// Read by SaveEinspruch: 0 skips storing, any other value enables Store, and a value of at
        /// least CHANGED_AUFTRAG allows the order to be rebuilt.
        /// </summary>
        private int _changeFlag;
        /// <summary>
        /// Set by the first successful Store and never reset; read through WasWritten.
        /// </summary>
        private bool _wasWritten;
        /// <summary>
        /// Receives check results in DisplayResults; StartCheckRequest returns false when it is
        /// null.
        /// </summary>
        eEinspruchDlg _eEinspruchDlg;

        /// <summary>
        /// Guards every backend connection this class opens. It is a Monitor lock, which the same
        /// thread may take again, so GetUmgebung can be called from code that already holds it.
        /// </summary>
        private object _boLibLock;
        #endregion

        #region Konstruktor
        /// <summary>
        /// Only sets up empty state apart from the picker provider: offices, environment, locations
        /// and staff are fetched lazily by the first method that needs them.
        /// </summary>
        public eEinspruchBO(eEinspruchDlg dlg)
        {
            _eEinspruchDlg = dlg;

            _lstKanzleien = new List<KanzleiContext>();
            _MdtFinanzaemter = new Dictionary<int, List<SteuernummerFinanzamt>>();
            _MdtMandantname = new Dictionary<int, string>();

            _einspruch = null;
            _currentKanzleiIndex = -1;

            // The OrDefault lookup may leave this null; GetPicker checks for that before every
            // use.
            _pickerProvider = ModelSystemServiceLocator.Instance.GetSessionlessProviderOrDefault<IObjectPickerProvider>(null);
            _changeFlag = 0;
            _wasWritten = false;

            // Created here because CanClose and StartCheckRequest may touch the queue before any
            // check has run.
            _pendingQueue = new ConcurrentQueue<IeEinspruch>();

            _boLibLock = new object();
        }
        #endregion

        #region Getter/Setter

        /// <summary>
        /// Returns the pot id of the current office, not the number used for backend calls; throws
        /// while no office is loaded.
        /// </summary>
        public uint CurrentKanzleiNr
        {
            get { return _lstKanzleien[_currentKanzleiIndex]._topfId; }
        }

        /// <summary>
        /// UInt32.MaxValue until a location has been loaded or chosen for the current office.
        /// </summary>
        public uint CurrentStandortNr
        {
            get { return _lstKanzleien[_currentKanzleiIndex]._currentStandortNr; }
        }

        /// <summary>
        /// The default true means a bare call also marks the order for rebuilding; pass false for
        /// changes that only need the objection stored.
        /// </summary>
        internal void MarkChange(bool bAuftragRelevant = true)
        {
            // Every change sets CHANGED_GENERAL; changes relevant to the ELSTER order also set
            // CHANGED_AUFTRAG, so _changeFlag is 0, 1 or 3.
            int newBits = (bAuftragRelevant) ? CHANGED_AUFTRAG : 0;
            _changeFlag |= (CHANGED_GENERAL | newBits);
        }

        /// <summary>
        /// Example: after MarkChange(false) the flag is 1, so HasChanged() is true but
        /// HasChanged(true) is false; after MarkChange() it is 3 and both are true.
        /// </summary>
        internal bool HasChanged(bool bAuftragRelevant = false)
        {
            bool result = false;
            if (bAuftragRelevant)
            {
                // Relies on CHANGED_AUFTRAG being the higher bit: any value >= 2 means the order
                // data changed.
                result = (_changeFlag >= CHANGED_AUFTRAG);
            }
            else
            {
                result = (_changeFlag != 0);
            }
            return result;
        }

        /// <summary>
        /// After clearing, SaveEinspruch skips both the order rebuild and Store until MarkChange is
        /// called again.
        /// </summary>
        internal void ClearChangeFlag()
        {
            _changeFlag = 0;
        }

        /// <summary>
        /// True once any SaveEinspruch call during this object's lifetime stored the objection
        /// successfully.
        /// </summary>
        internal bool WasWritten
        {
            get { return _wasWritten; }
        }

        /// <summary>
        /// The setter only swaps the reference; unlike GetNewEinspruch and GetEinspruch it does not
        /// dispose the instance it replaces.
        /// </summary>
        internal IeEinspruch Einspruch
        {
            get { return _einspruch; }
            set { _einspruch = value; }
        }
        #endregion

        #region Implementation

        /// <summary>
        /// Selects the office with pot id kanzleiTopfId and fetches either a fresh objection or one
        /// built from the given notice. Returns null and leaves the current office unchanged when
        /// no office is loaded or the pot id is unknown, because the previous objection has already
        /// been disposed.
        /// </summary>
        public IeEinspruch GetNewEinspruch(uint kanzleiTopfId, int fristenKontrollNummer)
        {
            LoadKanzleien();
            // The old objection is disposed even if no new one can be loaded afterwards, so
            // _einspruch is null on every failed path.
            if (_einspruch != null)
            {
                _einspruch.Dispose();
                _einspruch = null;
            }
            if (_lstKanzleien.Count > 0)
            {
                lock (_boLibLock)
                {
                    using (var conn = new BoLibraryConnectionHelper())
                    {
                        // Selects the office by pot id and makes it current, so later calls using
                        // _currentKanzleiIndex work on it.
                        KanzleiContext ctxt = _lstKanzleien.Where((p) => p._topfId == kanzleiTopfId).FirstOrDefault();
                        if (ctxt != null)
                        {
                            _currentKanzleiIndex = _lstKanzleien.IndexOf(ctxt);
                            var eEspContainer = (conn.BoLibrary.GetKanzlei(ctxt._kanzleinr) as IKanzlei2).GetEinspruchsContainer();
                            // Number 0 asks the container for a new, unsaved objection; any other
                            // value derives the objection from the notice with that number.
                            if (fristenKontrollNummer == 0)
                            {
                                _einspruch = eEspContainer.GetEinspruch(0, true);
                            }
                            else
                            {
                                _einspruch = eEspContainer.GetEinspruchFromBescheid(fristenKontrollNummer, true);
                                // No stored objection exists for this notice yet (number 0), so
                                // both change bits are set to make the next save create the order
                                // and store the objection as new.
                                if (fristenKontrollNummer != 0 && _einspruch.EinspruchsNr == 0)
                                {
                                    /* 
                                     * Schön wär´s gewesen, ob der Einspruch existiert oder nicht. 
                                     * Zum weiteren Verarbeiten muss der Einspruch aber beim Speichern logischerweise
                                     * als new gekennzeichnet werden
                                     */
                                    _changeFlag = CHANGED_AUFTRAG | CHANGED_GENERAL;
                                }
                            }
                        }
                    }
                }
            }
            return _einspruch;
        }

        /// <summary>
        /// Loads objection einspruchsNr from the current office's container, then makes the office
        /// named in the loaded objection current, so later saves use that office. Returns null when
        /// nothing was found; the previous objection is disposed in any case.
        /// </summary>
        public IeEinspruch GetEinspruch(Int32 einspruchsNr)
        {
            LoadKanzleien();
            if (_einspruch != null)
            {
                _einspruch.Dispose();
                _einspruch = null;
            }
            if (_lstKanzleien.Count > 0)
            {
                lock (_boLibLock)
                {
                    using (var conn = new BoLibraryConnectionHelper())
                    {
                        // Uses the current office to find the container, which is index 0 right
                        // after the first LoadKanzleien unless another office was selected since.
                        KanzleiContext ctxt = _lstKanzleien[_currentKanzleiIndex];
                        if (ctxt != null)
                        {
                            IKanzlei2 kzl = conn.BoLibrary.GetKanzlei(ctxt._kanzleinr) as IKanzlei2;
                            _einspruch = kzl.GetEinspruchsContainer().GetEinspruch(einspruchsNr, true);
                            if (_einspruch != null)
                            {
                                // Switches the current office to the one the loaded objection
                                // belongs to, matched by pot id.
                                ctxt = _lstKanzleien.Where((p) => p._topfId == _einspruch.KanzleiNr).FirstOrDefault();
                                if (ctxt != null)
                                {
                                    _currentKanzleiIndex = _lstKanzleien.IndexOf(ctxt);
                                }
                            }
                        }
                    }
                }
            }
            return _einspruch;
        }

        /// <summary>
        /// Returns true once notice data with the given number was applied; false for numbers below
        /// 1, with no office loaded, or when the container returns nothing, and the current
        /// objection is then left as it was. _changeFlag is not touched here.
        /// </summary>
        public bool LoadEinspruchFromBescheid(Int32 fristenKontrollNummer)
        {
            Boolean bResult = false;
            if (fristenKontrollNummer > 0)
            {
                LoadKanzleien();
                if (_lstKanzleien.Count > 0)
                {
                    lock (_boLibLock)
                    {
                        using (var conn = new BoLibraryConnectionHelper())
                        {
                            KanzleiContext ctxt = _lstKanzleien[_currentKanzleiIndex];
                            if (ctxt != null)
                            {
                                IKanzlei2 kzl = conn.BoLibrary.GetKanzlei(ctxt._kanzleinr) as IKanzlei2;
                                IeEinspruch esp = kzl.GetEinspruchsContainer().GetEinspruchFromBescheid(fristenKontrollNummer, true);
                                if (esp != null)
                                {
                                    if (_einspruch != null)
                                    {
                                        // Copies the notice data into the instance already bound
                                        // to the dialog instead of replacing it, so existing
                                        // references to _einspruch stay valid.
                                        _einspruch.Aktenzeichentyp = esp.Aktenzeichentyp;
                                        _einspruch.Auftrag = esp.Auftrag;
                                        _einspruch.Bescheiddatum = esp.Bescheiddatum;
                                        _einspruch.Einspruchsdatum = esp.Einspruchsdatum;
                                        _einspruch.Einspruchstatus = esp.Einspruchstatus;
                                        _einspruch.Finanzamt = esp.Finanzamt;
                                        _einspruch.Fristende = esp.Fristende;
                                        _einspruch.FristenkontrollbuchNr = esp.FristenkontrollbuchNr;
                                        _einspruch.GUIDVerarbeitung = esp.GUIDVerarbeitung;
                                        _einspruch.Hauptansprechpartner = esp.Hauptansprechpartner;
                                        _einspruch.KanzleiNr = esp.KanzleiNr;
                                        _einspruch.KanzleiStandortNr = esp.KanzleiStandortNr;
                                        _einspruch.MandantId = esp.MandantId;
                                        _einspruch.MandantNr = esp.MandantNr;
                                        _einspruch.Mitarbeiter = esp.Mitarbeiter;
                                        _einspruch.Partner = esp.Partner;
                                        _einspruch.Projektname = esp.Projektname;
                                        _einspruch.Steuernummer = esp.Steuernummer;
                                        _einspruch.Stichdatum = esp.Stichdatum;
                                        _einspruch.TransferTicket = esp.TransferTicket;
                                        _einspruch.Veranlagungsjahr = esp.Veranlagungsjahr;
                                        _einspruch.Verwaltungsakt = esp.Verwaltungsakt;
                                        _einspruch.Zeitraum = esp.Zeitraum;
                                        // Only the properties listed above are copied; reasons,
                                        // objector and recipient choices, address types and the
                                        // AdV setting of the current instance stay as they were
                                        // before the temporary is disposed.
                                        esp.Dispose();
                                    }
                                    else
                                    {
                                        // With no current objection the fetched instance itself is
                                        // kept, so it is not disposed here.
                                        _einspruch = esp;
                                    }
                                    bResult = true;
                                }
                            }
                        }
                    }
                }
            }
            return bResult;
        }
        #endregion

        #region StandortAuswahl

        /// <summary>
        /// Fills standorte with location names and returns the index of the objection's location,
        /// making it current. Example: locations (A, 1) and (B, 5) with objection location 5 give
        /// [A, B], return 1 and current location 5; objection location 7 would give return 0 and
        /// current location 0.
        /// </summary>
        public int GetStandortAuswahl(List<String> standorte)
        {
            int nResult = 0;

            standorte.Clear();
            KanzleiContext ctxt = _lstKanzleien[_currentKanzleiIndex];
            if (ctxt._lstStandorte == null)
            {
                lock (_boLibLock)
                {
                    using (var conn = new BoLibraryConnectionHelper())
                    {
                        IKanzlei2 kzl = conn.BoLibrary.GetKanzlei(ctxt._kanzleinr) as IKanzlei2;
                        if (kzl != null)
                        {
                            ctxt._currentStandortNr = kzl.AktuelleStandortNummer;
                            // Cached per office, so later calls and LoadStandortnameFromCache
                            // reuse this list without another backend call.
                            ctxt._lstStandorte = kzl.GetStandortListe().ToList();
                        }
                    }
                }
            }
            // Reset before the scan; if the objection's location is not in the list, location 0
            // and index 0 are used.
            ctxt._currentStandortNr = 0;
            int count = 0;
            foreach (Tuple<String, uint> standort in ctxt._lstStandorte)
            {
                standorte.Add(standort.Item1);
                // Uses _einspruch without a null check, so an objection must be loaded before
                // calling this.
                if (standort.Item2 == _einspruch.KanzleiStandortNr)
                {
                    ctxt._currentStandortNr = (uint)_einspruch.KanzleiStandortNr;
                    nResult = count;
                }
                count++;
            }
            return nResult;
        }

        /// <summary>
        /// Stores the location number at selectedIndex as the current location, e.g. index 1 of
        /// [(A, 1), (B, 5)] gives 5; returns false when the index is past the end.
        /// </summary>
        public bool SetStandort(int selectedIndex)
        {
            bool bResult = false;
            KanzleiContext ctxt = _lstKanzleien[_currentKanzleiIndex];
            // Only the upper bound is checked; callers must pass a non-negative index and load the
            // locations first via GetStandortAuswahl.
            if (selectedIndex < ctxt._lstStandorte.Count)
            {
                ctxt._currentStandortNr = ctxt._lstStandorte[selectedIndex].Item2;
                bResult = true;
            }
            return bResult;
        }
         #endregion

        #region MandantLogik

        /// <summary>
        /// Convenience overload that discards the internal client id.
        /// </summary>
        public Boolean CheckMandant(UInt32 mandantNr, out String mandantName, out MandantenType mdtTyp)
        {
            int mandantId;
            return CheckMandant(mandantNr, out mandantName, out mandantId, out mdtTyp);
        }

        /// <summary>
        /// Looks the client up by number. The name is filled as soon as the client exists, but the
        /// result is true only when its client data interface is also available to supply the type;
        /// the id is set only in the client environment.
        /// </summary>
        public Boolean CheckMandant(UInt32 mandantNr, out String mandantName, out int mandantId, out MandantenType mdtTyp)
        {
            Boolean bResult = false;
            mandantName = string.Empty;
            mandantId = 0;
            mdtTyp = MandantenType.Unbekannt;

            lock (_boLibLock)
            {
                using (var conn = new BoLibraryConnectionHelper())
                {
                    IMandant mdt = conn.BoLibrary.GetMandant(mandantNr);
                    if (mdt != null)
                    {
                        mandantName = mdt.GetKurzbezeichnung();
                        // The client environment works with the internal client id; the server
                        // environment only fills the name and type.
                        if (GetUmgebung() == Implementierung.Client)
                        {
                            mandantId = (int)mdt.MandantId;
                        }
                        IMandantenDaten mi = mdt.GetMandantenInterface();
                        if (mi != null)
                        {
                            mdtTyp = mi.MandantTyp;
                            bResult = true;
                        }
                    }
                }
            }
            return bResult;
        }

        /// <summary>
        /// Looks the client up by internal id and fills only name and type; otherwise it behaves
        /// like the number-based overload.
        /// </summary>
        public Boolean CheckMandant(Int32 mandantId, out String mandantName, out MandantenType mdtTyp)
        {
            Boolean bResult = false;
            mandantName = string.Empty;
            mdtTyp = MandantenType.Unbekannt;

            lock (_boLibLock)
            {
                using (var conn = new BoLibraryConnectionHelper())
                {
                    IMandant mdt = conn.BoLibrary.GetMandantById(mandantId);
                    if (mdt != null)
                    {
                        mandantName = mdt.GetKurzbezeichnung();
                        IMandantenDaten mi = mdt.GetMandantenInterface();
                        if (mi != null)
                        {
                            mdtTyp = mi.MandantTyp;
                            bResult = true;
                        }
                    }
                }
            }
            return bResult;
        }

        /// <summary>
        /// Interprets mandantNrOrId by environment and returns true only when client and client
        /// data both exist; mdtTyp stays Unbekannt otherwise.
        /// </summary>
        public Boolean GetMandantType(Int32 mandantNrOrId, out MandantenType mdtTyp)
        {
            Boolean bResult = false;
            mdtTyp = MandantenType.Unbekannt;
            lock (_boLibLock)
            {
                using (var conn = new BoLibraryConnectionHelper())
                {
                    IMandant mdt = null;
                    // The server addresses clients by number, the client by id, matching the value
                    // SelectMandant passes in.
                    if (GetUmgebung() == Implementierung.Server)
                    {
                        mdt = conn.BoLibrary.GetMandant((uint)mandantNrOrId);
                    }
                    else
                    {
                        mdt = conn.BoLibrary.GetMandantById(mandantNrOrId);
                    }
                    if (mdt != null)
                    {
                        IMandantenDaten mi = mdt.GetMandantenInterface();
                        if (mi != null)
                        {
                            mdtTyp = mi.MandantTyp;
                            bResult = true;
                        }
                    }
                }
            }
            return bResult;
        }

        #endregion

        #region Save

        /// <summary>
        /// Saves in up to three steps, in this order: rebuild the ELSTER order, save an attached
        /// order through the validator (client environment only), then store the objection. A
        /// failing step skips the later ones. errorList is filled only by the order rebuild, and
        /// bWithLock is passed on to Store. With no change and no attached order the method returns
        /// true without any backend write.
        /// </summary>
        public bool SaveEinspruch(bool bWithLock, List<Tuple<int, int, string>> errorList, bool newElsterAuftrag = false)
        {
            bool bResult = true;
            lock (_boLibLock)
            {
                using (var conn = new BoLibraryConnectionHelper())
                {
                    // The ELSTER order is rebuilt only for order-relevant changes and only if
                    // requested or the objection already has a processing GUID.
                    if (_changeFlag >= CHANGED_AUFTRAG)
                    {
                        if (newElsterAuftrag || _einspruch.GUIDVerarbeitung != null)
                        {
                            // On failure bResult is false, so neither the order save nor Store
                            // below runs and the caller gets the messages in errorList.
                            bResult = CreateElsterAuftrag(conn, errorList);
                            if (bResult)
                            {
                                // Status "2" is shown by MapStatus as "Elsterauftrag angelegt".
                                _einspruch.Einspruchstatus = "2";
                            }
                        }
                    }
                    if (bResult && _einspruch.Auftrag != null && GetUmgebung() == Implementierung.Client)
                    {
                        // bResult is reset first, so a missing container or validator counts as
                        // failure; only a SaveAuftrag result of 0 succeeds.
                        bResult = false;
                        IAuftragContainer auftragContainer = conn.BoLibrary.GetGlobalDataFactory().GetAuftragContainer();
                        if (auftragContainer != null)
                        {
                            IAuftragValidator validator = auftragContainer as IAuftragValidator;
                            if (validator != null)
                            {
                                bResult = (validator.SaveAuftrag(_einspruch.Auftrag, _einspruch) == 0);
                            }
                        }
                    }
                    // Storing happens only if something changed; the flag is cleared even when
                    // Store fails, so a failed save is not retried by a later call unless a new
                    // change is marked.
                    if (bResult && _changeFlag > 0)
                    {
                        // The objection goes into the container of the current office; if that
                        // office is not an IKanzlei2, Store is skipped and bResult keeps its true
                        // value.
                        KanzleiContext ctxt = _lstKanzleien[_currentKanzleiIndex];
                        IKanzlei2 kzl = conn.BoLibrary.GetKanzlei(ctxt._kanzleinr) as IKanzlei2;
                        if (kzl != null)
                        {
                            bResult = (kzl.GetEinspruchsContainer().Store(_einspruch, bWithLock) == 0);
                        }
                        _changeFlag = 0;
                        // Once one save succeeded, WasWritten stays true for the lifetime of this
                        // object.
                        if (!_wasWritten)
                        {
                            _wasWritten = bResult;
                        }
                    }
                }
            }
            return bResult;
        }
        #endregion

        #region Dokumentenliste
        /// <summary>
        /// Passes the selection string unchanged to the current office's container, which adds
        /// matching objections to the list; with no office loaded the list comes back empty.
        /// </summary>
        public IList<IeEinspruch> GetEinspruchSelektion(String selektion)
        {
            List<IeEinspruch> result = new List<IeEinspruch>();
            LoadKanzleien();
            if (_lstKanzleien.Count > 0)
            {
                lock (_boLibLock)
                {
                    using (var conn = new BoLibraryConnectionHelper())
                    {
                        KanzleiContext ctxt = _lstKanzleien[_currentKanzleiIndex];
                        IKanzlei2 kzl = conn.BoLibrary.GetKanzlei(ctxt._kanzleinr) as IKanzlei2;
                        if (kzl != null)
                        {
                            kzl.GetEinspruchsContainer().GetEinsprueche(selektion, result);
                        }
                    }
                }
            }
            return result;
        }
        #endregion

        #region Elster-Auftrag

        /// <summary>
        /// Builds a new, inactive ELSTER order from the current objection. It is attached to the
        /// objection only when validation returns &gt;= 0; validation messages are then discarded.
        /// Building errors thrown as ArgumentException end up in errorlist with severity 2.
        /// </summary>
        private bool CreateElsterAuftrag(BoLibraryConnectionHelper c, List<Tuple<int, int, string>> errorlist)
        {
            bool bResult = false;
            IAuftrag auftrag = null;
            // Cleared first, so the caller never sees messages from an earlier attempt.
            errorlist.Clear();
            try
            {
                var ctxt = _lstKanzleien[_currentKanzleiIndex];

                var esp_kanzlei = c.BoLibrary.GetKanzlei(ctxt._kanzleinr) as IKanzlei2;
                if (esp_kanzlei != null)
                {
                    IAuftragContainer auftragContainer = c.BoLibrary.GetGlobalDataFactory().GetAuftragContainer();
                    ProjektSachgebiet projsachgebiet = GetSachgebiet(_einspruch.Verwaltungsakt);
                    auftrag = auftragContainer.AddNewAuftrag(projsachgebiet, IID_Elsterauftrag, _einspruch.MandantNr, _einspruch.Veranlagungsjahr);
                    if (auftrag != null)
                    {
                        // FillAuftrag throws ArgumentNullException for missing parties, addresses
                        // or notice date and ArgumentOutOfRangeException when the encoding is
                        // missing; both derive from ArgumentException and land in the catch below.
                        FillAuftrag(_einspruch, auftrag, c.BoLibrary, esp_kanzlei, auftragContainer);
                        auftrag.Status = AuftragStatus.NichtAktiv;
                        IAuftragValidator validator = auftragContainer as IAuftragValidator;
                        if ((validator != null)
                            && (validator.ValidateElsterAuftrag(auftrag, errorlist, false) >= 0))
                        {
                            errorlist.Clear();
                            _einspruch.Auftrag = auftrag;
                            // Both bits are set, so the Store step that follows in SaveEinspruch
                            // runs for this save.
                            _changeFlag = CHANGED_AUFTRAG | CHANGED_GENERAL;
                            bResult = true;
                        }
                    }
                }
            }
            catch (ArgumentException e)
            {
                errorlist.Add(new Tuple<int, int, string>(-1, 2, e.Message));
                bResult = false;
            }
            return bResult;
        }

        /// <summary>
        /// Builds a throwaway order from esp purely to validate it; nothing is attached to the
        /// objection. Returns -1 on build errors or when no validator is available.
        /// </summary>
        public int ValidateElsterAuftrag(IeEinspruch esp, List<Tuple<int, int, string>> errorlist, bool showPreview)
        {
            // Starts at -1, which CheckRequest treats as failed validation; only the validator
            // itself can produce any other value.
            int nResult = -1;
            IAuftrag auftrag = null;
            errorlist.Clear();
            lock (_boLibLock)
            {
                using (var c = new BoLibraryConnectionHelper())
                {
                    try
                    {
                        var ctxt = _lstKanzleien[_currentKanzleiIndex];

                        var esp_kanzlei = c.BoLibrary.GetKanzlei(ctxt._kanzleinr) as IKanzlei2;
                        if (esp_kanzlei != null)
                        {
                            IAuftragContainer auftragContainer = c.BoLibrary.GetGlobalDataFactory().GetAuftragContainer();
                            if (auftragContainer != null)
                            {
                                ProjektSachgebiet projsachgebiet = GetSachgebiet(esp.Verwaltungsakt);
                                auftrag = auftragContainer.AddNewAuftrag(projsachgebiet, IID_Elsterauftrag, esp.MandantNr, esp.Veranlagungsjahr);
                                if (auftrag != null)
                                {
                                    FillAuftrag(esp, auftrag, c.BoLibrary, esp_kanzlei, auftragContainer);
                                    IAuftragValidator validator = auftragContainer as IAuftragValidator;
                                    if (validator != null)
                                    {
                                        // showPreview is passed through, and the validator's
                                        // result is returned unchanged; CreateElsterAuftrag
                                        // accepts the same call's values of 0 and above.
                                        nResult = validator.ValidateElsterAuftrag(auftrag, errorlist, showPreview);
                                    }
                                }
                            }
                        }
                    }
                    catch (ArgumentException e)
                    {
                        errorlist.Add(new Tuple<int, int, string>(-1, 2, e.Message));
                        nResult = -1;
                    }
                }
            }
            return nResult;
        }

        /// <summary>
        /// Writes the name, the key/value DataString, the ISO-8859-15 XML payload and the order
        /// date into auftrag; exceptions from the XML builder propagate to the caller.
        /// </summary>
        private void FillAuftrag(IeEinspruch esp, IAuftrag auftrag, IBOLibrary library, IKanzlei2 kanzlei, IAuftragContainer auftragContainer)
        {
            auftrag.Auftragsname = "ElsterNachricht";
            var dct = new Dictionary<uint, string>();
            dct.Add(ID_DATENART, "Einspruch");
            dct.Add(ID_EMPFAENGERP, "F");
            dct.Add(ID_EMPFAENGER, esp.Finanzamt);
            // The data supplier is the current office's name, not one looked up from the
            // objection's own office number.
            dct.Add(ID_DATENLIEFERANT, _lstKanzleien[_currentKanzleiIndex]._kanzleiname);
            dct.Add(ID_ZEITRAUM, BuildZeitraum(esp));
            // Stored as the decimal text of the enum's integer value, the same value
            // CreateEinspruchXmlData writes as VaId.
            dct.Add(ID_VERWALTUNGSAKT, ((int)esp.Verwaltungsakt).ToString());
            auftrag.DataString = dct;
            string xmlData = CreateEinspruchXmlData(esp, library, kanzlei, auftragContainer);
            // The XML is sent as ISO-8859-15 bytes; characters outside that code page are replaced
            // by the encoder.
            Encoding enc = Encoding.GetEncoding("ISO-8859-15");
            if (enc == null)
            {
                throw new System.ArgumentOutOfRangeException("Encoding zu ISO-8859-15 nicht möglich");
            }
            byte[] bData = enc.GetBytes(xmlData);
            var xDct = new Dictionary<uint, Tuple<byte[], byte[]>>();
            // The payload sits under key 1, with null as the second byte array of the pair.
            xDct.Add(1, new Tuple<byte[], byte[]>(bData, null));
            auftrag.VerarbAuftragData = xDct;
            // Now is the value kept for Freistellung, for a missing assessment year and for
            // inheritance or gift without a key date; the branches below overwrite it in every
            // other case.
            auftrag.AuftragDatum = DateTime.Now;
            // The order date follows the period being objected to: the key date for inheritance or
            // gift tax, otherwise a date derived from assessment year and period.
            if (esp.Verwaltungsakt == eEinspruchType.Erbschaft || esp.Verwaltungsakt == eEinspruchType.Schenkung)
            {
                if (esp.Stichdatum != null)
                {
                    auftrag.AuftragDatum = esp.Stichdatum.Value;
                }
            }
            else if (esp.Verwaltungsakt != eEinspruchType.Freistellung && esp.Veranlagungsjahr > 0)
            {
                if (esp.Zeitraum != null)
                {
                    // Periods 1 to 12 are months and give the first of that month, e.g. 5 in 2020
                    // gives 1 May 2020.
                    if (1 <= esp.Zeitraum.Value && esp.Zeitraum.Value <= 12)
                    {
                        // new DateTime throws ArgumentOutOfRangeException for a year above 9999,
                        // which the callers' ArgumentException handlers report as a build error.
                        auftrag.AuftragDatum = new DateTime(esp.Veranlagungsjahr, esp.Zeitraum.Value, 1);
                    }
                    else if (41 <= esp.Zeitraum.Value && esp.Zeitraum.Value <= 44)
                    {
                        // Periods 41 to 44 are quarters and map to the last month of the quarter,
                        // e.g. 42 gives 3 * (1 + 1) = 6, i.e. 1 June.
                        int iMonate = 3 * (1 + esp.Zeitraum.Value - 41);
                        auftrag.AuftragDatum = new DateTime(esp.Veranlagungsjahr, iMonate, 1);
                    }
                    else
                    {
                        // Any other period, or no period at all, falls back to 1 December of the
                        // assessment year.
                        auftrag.AuftragDatum = new DateTime(esp.Veranlagungsjahr, 12, 1);
                    }
                }
                else
                {
                    auftrag.AuftragDatum = new DateTime(esp.Veranlagungsjahr, 12, 1);
                }
            }
        }

        /// <summary>
        /// Builds the XML payload as a string; a missing party, address or notice date throws
        /// ArgumentNullException instead of producing a partial document.
        /// </summary>
        private string CreateEinspruchXmlData(IeEinspruch esp, IBOLibrary library, IKanzlei2 kanzlei, IAuftragContainer auftragContainer)
        {
            // Block order in the XML is: authorised recipient if any, first objector, second
            // objector when both spouses object, file number, then the administrative act.
            var root = new XElement("Einspruch", new XAttribute("version", "6"));
            XElement block;
            if (esp.Emfangsbevollmaechtigter != eEinspruchsBeteiligte.Keiner)
            {
                // isEBV true names the element Empfangsbevollmaechtigter and leaves out the tax
                // id.
                block = CreateAddressBlock(esp, library, kanzlei, esp.Emfangsbevollmaechtigter, true);
                if (block == null)
                {
                    throw new ArgumentNullException(null, "Empfangsbevollmächtigter ist nicht definiert");
                }
                root.Add(block);
            }
            // For Beide this call builds the client's block, because CreateAddressBlock treats
            // Beide like Mandanten.
            block = CreateAddressBlock(esp, library, kanzlei, esp.Einspruchsfuehrer, false);
            if (block == null)
            {
                throw new ArgumentNullException(null, "Einspruchsführer ist nicht definiert");
            }
            root.Add(block);
            // "Beide" emits the client block first, then the partner block as second objector.
            if (esp.Einspruchsfuehrer == eEinspruchsBeteiligte.Beide)
            {
                block = CreateAddressBlock(esp, library, kanzlei, eEinspruchsBeteiligte.Partner, false);
                if (block == null)
                {
                    throw new ArgumentNullException(null, "2.ter Einspruchsführer ist nicht definiert");
                }
                root.Add(block);
            }
            // May be null; the Steuernummer branch then adds no file-number element at all.
            IAuftragValidator validator = auftragContainer as IAuftragValidator;

            String stnr = esp.Steuernummer;
            if (esp.Aktenzeichentyp == eEinspruchsAktenzeichentyp.Steuernummer)
            {
                // Only outside the client environment are non-digits stripped from the tax number
                // before building the federal format.
                if (GetUmgebung() != Implementierung.Client)
                {
                    stnr = System.Text.RegularExpressions.Regex.Replace(esp.Steuernummer, "[^0-9]", "");
                }
                if (validator != null)
                {
                    root.Add(new XElement("Steuernummer", validator.BuildBundesSteuernummer(esp.Finanzamt, stnr)));
                }
            }
            else if (esp.Aktenzeichentyp == eEinspruchsAktenzeichentyp.einheitswert)
            {
                // The other file-number types are always reduced to digits, e.g. "12/345-6"
                // becomes "123456".
                stnr = System.Text.RegularExpressions.Regex.Replace(esp.Steuernummer, "[^0-9]", "");
                root.Add(new XElement("Einheitswertaktenzeichen", stnr));
            }
            else
            {
                stnr = System.Text.RegularExpressions.Regex.Replace(esp.Steuernummer, "[^0-9]", "");
                root.Add(new XElement("Bedarfsbewertungsaktenzeichen", stnr));
            }
            // VaId carries the enum's integer value as decimal text.
            int iVaCode = (int)esp.Verwaltungsakt;
            XElement verwaltungsaktBlock = new XElement("Verwaltungsakt"
                                         , new XElement("VaId", iVaCode.ToString())
                                          );
            if (esp.Verwaltungsakt != eEinspruchType.Erbschaft && esp.Verwaltungsakt != eEinspruchType.Schenkung)
            {
                // Assessment year 0 means not set and is omitted; otherwise it is padded to four
                // digits, e.g. 2021 gives "2021".
                if (esp.Veranlagungsjahr != 0)
                {
                    verwaltungsaktBlock.Add(new XElement("Jahr", esp.Veranlagungsjahr.ToString("D4")));
                }
                if (esp.Zeitraum != null)
                {
                    // Two-digit padding: period 5 gives "05", quarter 41 stays "41".
                    verwaltungsaktBlock.Add(new XElement("Zeitraum", esp.Zeitraum.Value.ToString("D2")));
                }
            }
            else
            {
                if (esp.Stichdatum != null)
                {
                    // Written as dd.MM.yyyy whatever the thread culture.
                    verwaltungsaktBlock.Add(new XElement("Stichtag", esp.Stichdatum.Value.ToString("dd.MM.yyyy", System.Globalization.CultureInfo.InvariantCulture)));
                }
            }
            // Thrown as an ArgumentException subtype so the callers' catch blocks turn it into a
            // validation error.
            if (esp.Bescheiddatum == null)
            {
                // Inside ValidateElsterAuftrag this becomes a severity-2 entry; CheckRequest maps
                // its marker to BESCHEIDDATUM with the text "Feld Bescheiddatum ist nicht
                // definiert".
                throw new ArgumentNullException(null, "Feld '$/Bescheiddatum$' ist nicht definiert");
            }
            verwaltungsaktBlock.Add(new XElement("Datum", esp.Bescheiddatum.Value.ToString("dd.MM.yyyy", System.Globalization.CultureInfo.InvariantCulture)));

            // Anything other than the two named values, including an unset value, writes "k".
            switch (esp.AussetzungVollziehung)
            {
                case eEinspruchAussetzungstyp.true_:
                    verwaltungsaktBlock.Add(new XElement("AdV", "t"));
                    break;
                case eEinspruchAussetzungstyp.versagt_:
                    verwaltungsaktBlock.Add(new XElement("AdV", "v"));
                    break;
                default:
                    verwaltungsaktBlock.Add(new XElement("AdV", "k"));
                    break;
            }
            // One Begruendung element per reason, in list order; an empty list adds none here,
            // while CheckRequest reports it as an error.
            foreach (IBegruendung begr in esp.Begruendungen)
            {
                XElement begruendungBlock = new XElement("Begruendung"
                        , new XElement("Schlagwort", begr.Schlagwort)
                        , new XElement("Text", begr.Text)
                        );
                // The per-reason AdV marker is written only when suspension of enforcement is
                // requested for the whole objection.
                if (esp.AussetzungVollziehung == eEinspruchAussetzungstyp.true_ && begr.AdV == true)
                {
                    begruendungBlock.Add(new XElement("AdV_aktiv", "X"));
                }
                verwaltungsaktBlock.Add(begruendungBlock);
            }
            root.Add(verwaltungsaktBlock);
            // XElement.ToString writes indented XML without a declaration, so the ISO-8859-15
            // encoding applied in FillAuftrag is not named inside the text.
            return root.ToString();
        }

        /// <summary>
        /// Builds the address block for one party. Throws ArgumentNullException, caught by callers
        /// as an ArgumentException, when no contact or address is found.
        /// </summary>
        private XElement CreateAddressBlock(IeEinspruch esp, IBOLibrary library, IKanzlei2 kanzlei, eEinspruchsBeteiligte enType, bool isEBV)
        {
            // enType: 1 ..Kanzlei, 2 .. Einspruchsführer(1), 3 .. Einspruchsführer(2) bei Ehegatten, 4 .. beide Beteiligten, 5 .. Gesamtes Steurernummernkreis des Einspruchsführers
            XElement block = null;
            IKontakt kontakt = null;

            // Decides whether the private or the office contact is tried first for the client, and
            // for Partner when its own contact gives no address in the client environment.
            bool isPvtSteuer = CheckPrivateSteuer(esp.Verwaltungsakt);
            bool isKanzlei = enType == eEinspruchsBeteiligte.Kanzlei;

            // For the office block the office number is looked up as a client with the office flag
            // set.
            uint mdtNr = (uint)(isKanzlei ? (int)kanzlei.Nr : esp.MandantNr);
            IMandant mdt = library.GetMandant(mdtNr, isKanzlei);
            if (mdt != null)
            {
                var mdtDaten = mdt.GetMandantenInterface();
                if (mdtDaten != null)
                {
                    switch (enType)
                    {
                        case eEinspruchsBeteiligte.Kanzlei:
                            {
                                kontakt = mdtDaten.GetKontaktInterface(KontaktType.KanzleiAllgemein);
                                break;
                            }
                        // Beide is handled exactly like Mandanten; the spouse block for Beide
                        // comes from a separate Partner call.
                        case eEinspruchsBeteiligte.Mandanten:
                        case eEinspruchsBeteiligte.Partner:
                        case eEinspruchsBeteiligte.Beide:
                            {
                                if (enType == eEinspruchsBeteiligte.Partner)
                                {
                                    kontakt = mdtDaten.GetKontaktInterface(KontaktType.BusinessPartner);
                                    // Outside the client environment the partner contact is used
                                    // as is, even if null; in the client it is used only if it has
                                    // an address, otherwise the client's own contacts are tried.
                                    if (GetUmgebung() != Implementierung.Client || (kontakt != null && kontakt.Adresse != null && kontakt.Adresse.Count > 0))
                                    {
                                        break;
                                    }
                                }
                                // Private taxes prefer the private contact and fall back to the
                                // office contact; business taxes try the reverse order.
                                if (isPvtSteuer)
                                {
                                    kontakt = mdtDaten.GetKontaktInterface(KontaktType.Privat);
                                    if (kontakt != null)
                                    {
                                        break;
                                    }
                                    kontakt = mdtDaten.GetKontaktInterface(KontaktType.KanzleiAllgemein);
                                }
                                else
                                {
                                    kontakt = mdtDaten.GetKontaktInterface(KontaktType.KanzleiAllgemein);
                                    if (kontakt != null)
                                    {
                                        break;
                                    }
                                    kontakt = mdtDaten.GetKontaktInterface(KontaktType.Privat);
                                }
                                break;
                            }
                        // This party always tries the office contact before the private one,
                        // whatever the tax type.
                        case eEinspruchsBeteiligte.GesamtesSteuernummernKreis:
                            {
                                kontakt = mdtDaten.GetKontaktInterface(KontaktType.KanzleiAllgemein);
                                if (kontakt == null)
                                {
                                    kontakt = mdtDaten.GetKontaktInterface(KontaktType.Privat);
                                }
                                break;
                            }
                        // Keiner and any other value leave kontakt null, which leads to the
                        // exception below.
                        default:
                            {
                                break;
                            }
                    }
                }
            }
            if (kontakt == null)
            {
                // The message names private or business taxes and office or taxpayer, e.g. a
                // business tax for the client gives "gewerbliche" and "des Steuerpflichtigen".
                throw new ArgumentNullException(null,
                                                 String.Format("Für {0} Steuern konnten keine Kontaktdaten {1} ermittelt werden."
                                                              , isPvtSteuer ? "private" : "gewerbliche"
                                                              , isKanzlei ? "der Kanzlei" : "des Steuerpflichtigen")
                                               );
            }
            block = new XElement(isEBV ? "Empfangsbevollmaechtigter" : "Einspruchsfuehrer");
            // A contact that is neither a person nor a company gets no name elements, but still an
            // address.
            if (kontakt.IsPerson)
            {
                IKontaktPerson person = kontakt.PersonDaten;
                if (!isEBV)
                {
                    // The tax id is written only in objector blocks, never for the authorised
                    // recipient.
                    if (person.SteuerIdentnummer?.Length > 0)
                    {
                        block.Add(new XElement("Id", person.SteuerIdentnummer));
                    }
                }
                if (person.Anrede?.Length > 0)
                {
                    block.Add(new XElement("Bezeichnung", person.Anrede));
                }
                // Name is always added; a null name gives an empty Name element.
                block.Add(new XElement("Name", person?.Name));
                if (person.Vorname?.Length > 0)
                {
                    block.Add(new XElement("Vorname", person.Vorname));
                }
                if (person.AkadGrad?.Length > 0)
                {
                    block.Add(new XElement("Titel", person.AkadGrad));
                }
            }
            else if (kontakt.IsFirma)
            {
                // On the server the office name is taken from the current location, falling back
                // to the office name; in the client the company name is used.
                if (GetUmgebung() == Implementierung.Server)
                {
                    if (isKanzlei)
                    {
                        KanzleiContext curCtxt = _lstKanzleien[_currentKanzleiIndex];
                        // Picks the name of the location chosen for the current office;
                        // FirstOrDefault gives null when none matches, and the office name is used
                        // instead.
                        var kanzleiname = curCtxt._lstStandorte.Where((p) => p.Item2 == curCtxt._currentStandortNr).Select((p) => p.Item1).FirstOrDefault();
                        if (String.IsNullOrEmpty(kanzleiname))
                        {
                            kanzleiname = kanzlei.KanzleiName;
                        }
                        block.Add(new XElement("Name", kanzleiname));
                    }
                    else
                    {
                        block.Add(new XElement("Name", kontakt?.Name));
                    }
                }
                else
                {
                    // In the client environment the company name comes from FirmenDaten for every
                    // party, the office included.
                    IKontaktFirma firma = kontakt.FirmenDaten;
                    block.Add(new XElement("Name", firma.Bezeichnung));
                }
            }

            // The requested address form for this block; it only takes effect for German
            // addresses.
            eEinspruchsAdressTyp type = (isEBV) ? esp.EmfangsbevollmaechtigterAdressTyp : esp.EinspruchsfuehrerAdressTyp;

            Adresse adr = null;
            if (isKanzlei)
            {
                // The office address is the one of the objection's location, not of the contact.
                adr = kanzlei.GetAdresse((uint)esp.KanzleiStandortNr);
            }
            else
            {
                var adressen = kontakt.Adresse;
                if (adressen != null && adressen.Count > 0)
                {
                    // Only the first address of the contact is used.
                    adr = adressen.FirstOrDefault();
                }
            }
            if (adr != null)
            {
                // An empty country code or D, DE or DEUTSCHLAND (any case) counts as a German
                // address; only German addresses may use the bulk-recipient or PO-box variants.
                bool isDeutschAdr = (adr.Landkuerzel == null || adr.Landkuerzel == String.Empty || adr.Landkuerzel.Equals("D", StringComparison.InvariantCultureIgnoreCase)
                                        || adr.Landkuerzel.Equals("DE", StringComparison.InvariantCultureIgnoreCase) || adr.Landkuerzel.Equals("DEUTSCHLAND", StringComparison.InvariantCultureIgnoreCase));
                // Bulk-recipient form: place and bulk-recipient postcode, with no street.
                if (isDeutschAdr && type == eEinspruchsAdressTyp.GrossempfängerAnschrift)
                {
                    block.Add(new XElement("PostfachOrt", adr.Ort));
                    block.Add(new XElement("GKPLZ", adr.PlzGrossempfaenger));
                }
                else if (isDeutschAdr && type == eEinspruchsAdressTyp.PostfachAnschrift)
                {
                    block.Add(new XElement("PostfachOrt", adr.Ort));
                    block.Add(new XElement("Postfach", adr.Postfach));
                    // If no PO-box postcode is set, the regular postcode is used.
                    var plz = (String.IsNullOrWhiteSpace(adr.PlzPostfach)) ? adr.Plz : adr.PlzPostfach;
                    block.Add(new XElement("PostfachPLZ", plz));
                }
                else
                {
                    // Street-based form, also used for every foreign address whatever form was
                    // requested; house number, suffix and supplement are only written together
                    // with a street.
                    string str = string.Empty;
                    if (adr.StrasseOhneHausNr?.Length > 0)
                    {
                        str = adr.StrasseOhneHausNr;
                    }
                    if (str.Length > 0)
                    {
                        block.Add(new XElement("Str",  str));
                        if (adr.Hausnummer?.Length > 0)
                        {
                            block.Add(new XElement("Hausnummer", adr.Hausnummer));
                        }
                        if (adr.Hausnummerzusatz?.Length > 0)
                        {
                            block.Add(new XElement("HNrZusatz", adr.Hausnummerzusatz));
                        }
                        if (adr.Adressergaenzung?.Length > 0)
                        {
                            block.Add(new XElement("Anschriftenzusatz", adr.Adressergaenzung));
                        }
                    }
                    // Place and postcode are written only when both are present; a missing
                    // postcode drops the place too.
                    if (adr.Ort?.Length > 0)
                    {
                        if (adr.Plz?.Length > 0)
                        {
                            block.Add(new XElement("Ort", adr.Ort));
                            // A foreign address needs both country name and postcode; otherwise
                            // the postcode and country are omitted.
                            if (isDeutschAdr)
                            {
                                block.Add(new XElement("PLZ", adr.Plz));
                            }
                            else if (adr.Land?.Length > 0)
                            {
                                block.Add(new XElement("AuslandsPLZ", adr.Plz));
                                block.Add(new XElement("Land", adr.Landkuerzel));
                            }
                        }
                    }
                }
            }
            else
            {
                throw new ArgumentNullException(null, "Keine Addresse vorhanden.");
            }
            // Contact details are optional; at most one Telefon and one Email element are added.
            bool bTelAvlbl = false;
            bool bEmailAvlbl = false;
            foreach (Kommunikation kmm in kontakt.Kommunikation)
            {
                if (kmm.Typ == KommunikationsTyp.Telefon && !bTelAvlbl)
                {
                    // Keeps digits, '+', '-' and '/'. Only the first phone and the first e-mail address of at most 128
                    // characters are written.
                    String telefon = System.Text.RegularExpressions.Regex.Replace(kmm.Nummer, @"[^0-9+\-/]", "");
                    // E.g. "+49 (30) 123 45" becomes "+493012345"; if nothing remains the entry is
                    // skipped and the next phone entry is tried.
                    if (telefon.Length > 0)
                    {
                        block.Add(new XElement("Telefon", telefon));
                        bTelAvlbl = true;
                    }
                }
                else if (kmm.Typ == KommunikationsTyp.Email && !bEmailAvlbl)
                {
                    // Empty addresses and ones over 128 characters are skipped, and the next
                    // e-mail entry is tried.
                    if (kmm.Nummer.Length > 0 && kmm.Nummer.Length <= 128)
                    {
                        block.Add(new XElement("Email", kmm.Nummer));
                        bEmailAvlbl = true;
                    }
                }
                if (bEmailAvlbl && bTelAvlbl)
                {
                    break;
                }
            }
            return block;
        }

        /// <summary>
        /// Taxes listed here count as private; the first objector's contact lookup and the
        /// plausibility warnings depend on this.
        /// </summary>
        private bool CheckPrivateSteuer(eEinspruchType enType)
        {
            // Starts false, so every type not listed, Keiner included, counts as not private.
            bool bResult = false;
            switch (enType)
            {
                case eEinspruchType.Einkommensteuer:
                case eEinspruchType.Einheitswert:
                case eEinspruchType.Erbschaft:
                case eEinspruchType.Freistellung:
                case eEinspruchType.Schenkung:
                    bResult = true;
                    break;
            }
            return bResult;
        }

        /// <summary>
        /// Not the negation of CheckPrivateSteuer: Freistellung counts as both private and
        /// business, but validation skips it for these checks.
        /// </summary>
        private bool CheckUnternehmensSteuer(eEinspruchType enType)
        {
            // Starts true, so every type not listed, Keiner included, counts as business.
            bool bResult = true;
            switch (enType)
            {
                case eEinspruchType.Einkommensteuer:
                case eEinspruchType.Einheitswert:
                case eEinspruchType.Erbschaft:
                case eEinspruchType.Schenkung:
                    bResult = false;
                    break;
            }
            return bResult;
        }

        /// <summary>
        /// Used as the order's subject area and, cast to UInt32, as the project number passed to
        /// the document picker.
        /// </summary>
        private ProjektSachgebiet GetSachgebiet(eEinspruchType enType)
        {
            // Types not listed, including Keiner, fall back to MonatsJahr.
            ProjektSachgebiet rc = ProjektSachgebiet.MonatsJahr;
            switch (enType)
            {
                case eEinspruchType.Einkommensteuer:
                case eEinspruchType.Einheitswert:
                    rc = ProjektSachgebiet.Einkommensteuer;
                    break;

                case eEinspruchType.Körperschaftsteuer:
                case eEinspruchType.Kapitalertragsteuer:
                case eEinspruchType.Vollstreckung:
                    rc = ProjektSachgebiet.Steuerrecht;
                    break;

                case eEinspruchType.Lohnsteuer:
                    rc = ProjektSachgebiet.Rechnungswesen;
                    break;

                case eEinspruchType.Freibetrag:
                case eEinspruchType.Umsatzsteuer:
                    rc = ProjektSachgebiet.ESt_allg;
                    break;

                case eEinspruchType.Erbschaft:
                    rc = ProjektSachgebiet.ErSt;
                    break;

                case eEinspruchType.Schenkung:
                    rc = ProjektSachgebiet.Projekte;
                    break;

                case eEinspruchType.Grundsteuer:
                case eEinspruchType.Grunderwerbsteuer:
                    rc = ProjektSachgebiet.Grundsteuer;
                    break;

                case eEinspruchType.Freistellung:
                    rc = ProjektSachgebiet.MonatsJahr;
                    break;

            }
            return rc;
        }

        #endregion

        #region Hilfsmethoden
        /// <summary>
        /// Feeds the ID_ZEITRAUM entry of the order data; it pads to four digits, while the XML
        /// Zeitraum element uses two.
        /// </summary>
        string BuildZeitraum(IeEinspruch esp)
        {
            string zeitraum = string.Empty;
            if (esp.Verwaltungsakt == eEinspruchType.Erbschaft || esp.Verwaltungsakt == eEinspruchType.Schenkung)
            {
                if (esp.Stichdatum != null)
                {
                    // With a key date, the period field is "0000"; without one it stays empty.
                    zeitraum = "0000";
                }
            }
            else
            {
                if (esp.Zeitraum != null)
                {
                    // Padded to four digits, e.g. period 3 gives "0003".
                    zeitraum = esp.Zeitraum.Value.ToString("D4");
                }
            }
            return zeitraum;
        }
        #endregion

        #region Kanzlei

        /// <summary>
        /// Fills the office cache on first use; offices that do not expose IKanzlei2 are skipped.
        /// </summary>
        private void LoadKanzleien()
        {
            // The office list is loaded only once and never refreshed while this object lives.
            if (_lstKanzleien.Count == 0)
            {
                lock (_boLibLock)
                {
                    using (var conn = new BoLibraryConnectionHelper())
                    {
                        List<IKanzlei> kanzleien = conn.BoLibrary.GetKanzleiListe();
                        foreach (IKanzlei kanzlei in kanzleien)
                        {
                            IKanzlei2 k2 = kanzlei as IKanzlei2;
                            if (k2 != null)
                            {
                                if (GetUmgebung() == Implementierung.Client)
                                {
                                    KanzleiContext ctxt = new KanzleiContext() {
                                                                                    _kanzleinr = k2.Nr,
                                                                                    _topfId = k2.KanzleiTopfId,
                                                                                    _kanzleiname = k2.KanzleiName,
                                                                                    _currentStandortNr = UInt32.MaxValue,
                                                                                    _lstStandorte = null,
                                                                                    _lstMitarbeiter = null,
                                    };
                                    _lstKanzleien.Add(ctxt);
                                }
                                else
                                {
                                    KanzleiContext ctxt = new KanzleiContext() {
                                                                                    _kanzleinr = k2.KanzleiId == null ? 1 : (uint)k2.KanzleiId,
                                                                                    _topfId = k2.KanzleiTopfId,
                                                                                    _kanzleiname = k2.KanzleiName,
                                                                                    _currentStandortNr = UInt32.MaxValue,
                                                                                    _lstStandorte = null,
                                                                                    _lstMitarbeiter = null,
                                    };
                                    _lstKanzleien.Add(ctxt);
                                }
                            }
                        }
                        // Index 0 is selected when the backend returned offices, even if none were
                        // IKanzlei2 and the list is still empty.
                        if (kanzleien.Count > 0)
                        {
                            _currentKanzleiIndex = 0;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Makes the matching office current; an unknown value leaves the current office as it is.
        /// </summary>
        public void SetKanzleiContext(UInt32 kanzleiTopfId)
        {
            LoadKanzleien();
            if (GetUmgebung() == Implementierung.Client)
            {
                // In the client the parameter is compared with the office number, on the server
                // with the pot id.
                KanzleiContext ctxt = _lstKanzleien.Where((p) => p._kanzleinr == kanzleiTopfId).FirstOrDefault();
                if (ctxt != null)
                {
                    _currentKanzleiIndex = _lstKanzleien.IndexOf(ctxt);
                }
            }
            else
            {
                KanzleiContext ctxt = _lstKanzleien.Where((p) => p._topfId == kanzleiTopfId).FirstOrDefault();
                if (ctxt != null)
                {
                    _currentKanzleiIndex = _lstKanzleien.IndexOf(ctxt);
                }
            }
        }

        /// <summary>
        /// Returns the location list, or null when the office does not expose IKanzlei2;
        /// LoadStandortnameFromCache then keeps its cache null and asks again next time.
        /// </summary>
        private List<Tuple<String, uint>> LoadStandorte(uint kanzleiNr)
        {
            lock (_boLibLock)
            {
                using (var conn = new BoLibraryConnectionHelper())
                {
                    IKanzlei2 kzl = conn.BoLibrary.GetKanzlei(kanzleiNr) as IKanzlei2;
                    if (kzl != null)
                    {
                        return kzl.GetStandortListe().ToList();
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Opens its own connection under _boLibLock, so callers need not hold the lock.
        /// </summary>
        private Mitarbeiter LoadMitarbeiter(uint kanzleiNr, Int32 mitarbeiterNr)
        {
            Mitarbeiter rc = null;
            lock (_boLibLock)
            {
                using (var conn = new BoLibraryConnectionHelper())
                {
                    rc = conn.BoLibrary.GetMitarbeiter(kanzleiNr, (uint)mitarbeiterNr);
                }
            }
            return rc;
        }
        #endregion

        #region FA-Auswahl
        /// <summary>
        /// Returns true with lstFA from cache or backend, and false with lstFA null for numbers
        /// below 1 or an unknown client. A client without tax offices still yields true, with an
        /// empty or null list.
        /// </summary>
        public Boolean GetFinanzaemterDesMandanten(int mdtNr, out List<SteuernummerFinanzamt> lstFA)
        {
            Boolean bResult = false;
            lstFA = null;
            if (mdtNr > 0)
            {
                if (!_MdtFinanzaemter.TryGetValue(mdtNr, out lstFA))
                {
                    lock (_boLibLock)
                    {
                        using (var conn = new BoLibraryConnectionHelper())
                        {
                            IMandant mdt = conn.BoLibrary.GetMandant((uint)mdtNr);
                            if (mdt != null)
                            {
                                IMandantenDaten mdtDaten = mdt.GetMandantenInterface();
                                lstFA = mdtDaten.SteuernummerFinanzamtListe;
                                // Empty results are not cached, so the next call asks the backend
                                // again; bResult is still true.
                                if (lstFA != null && lstFA.Count > 0)
                                {
                                    _MdtFinanzaemter.Add(mdtNr, lstFA);
                                }
                                bResult = true;
                            }
                        }
                    }
                }
                else
                {
                    bResult = true;
                }
            }
            return bResult;
        }

        /// <summary>
        /// On a cache miss TryGetValue sets sName to null, so an unknown client returns false with
        /// sName null rather than the empty string assigned above.
        /// </summary>
        public Boolean GetMandantenName(int mdtNr, out String sName)
        {
            Boolean bResult = false;
            sName = String.Empty;
            if (mdtNr > 0)
            {
                if (!_MdtMandantname.TryGetValue(mdtNr, out sName))
                {
                    lock (_boLibLock)
                    {
                        using (var conn = new BoLibraryConnectionHelper())
                        {
                            IMandant mdt = conn.BoLibrary.GetMandant((uint)mdtNr);
                            if (mdt != null)
                            {
                                sName = mdt.GetKurzbezeichnung();
                                // The indexer is used, so storing a name for the same number twice
                                // does not throw.
                                _MdtMandantname[mdtNr] = sName;
                                bResult = true;
                            }
                        }
                    }
                }
                else
                {
                    bResult = true;
                }
            }
            return bResult;
        }
        #endregion

        /// <summary>
        /// Deletes objections given as pairs of office pot id and objection number, grouped by
        /// office. Returns -1 for an empty list or when the first office in sorted order is
        /// unknown, 0 when all deletes succeeded, otherwise the code of the failing delete.
        /// </summary>
        public int DeleteEinsprueche(List<Tuple<UInt32, Int32>> eEinspruchNummern)
        {
            int nResult = -1;
            if (eEinspruchNummern.Count > 0)
            {
                lock (_boLibLock)
                {
                    using (var conn = new BoLibraryConnectionHelper())
                    {
                        IeEinspruchContainer eEinspruchContainer = null;
                        uint lastKanzlei = 0;
                        // Sorted by office pot id so each office's container is fetched only once.
                        foreach (Tuple<UInt32, Int32> entry in eEinspruchNummern.OrderBy((p) => p.Item1))
                        {
                            if (lastKanzlei != entry.Item1)
                            {
                                eEinspruchContainer = null;
                                KanzleiContext ctxt = _lstKanzleien.Where((k) => k._topfId == entry.Item1).FirstOrDefault();
                                if (ctxt != null)
                                {
                                    eEinspruchContainer = (conn.BoLibrary.GetKanzlei(ctxt._kanzleinr) as IKanzlei2).GetEinspruchsContainer();
                                    lastKanzlei = entry.Item1;
                                }
                            }
                            // An unknown office stops the whole run; entries before it stay
                            // processed.
                            if (eEinspruchContainer == null)
                            {
                                break;
                            }
                            nResult = eEinspruchContainer.Delete(entry.Item2);
                            // The first failed delete stops the run and its result code is
                            // returned.
                            if (nResult != 0)
                            {
                                break;
                            }
                        }
                    }
                }
            }
            return nResult;
        }

        /// <summary>
        /// Marks each listed objection as done by setting its status marker and storing it with
        /// lock flag false. Returns -1 for an empty list, for an unknown first office or when none
        /// of the objections is found; otherwise the code of the last Store.
        /// </summary>
        public int SetEinspruecheErledigt(List<Tuple<UInt32, Int32>> eEinspruchNummern)
        {
            int nResult = -1;
            if (eEinspruchNummern.Count > 0)
            {
                lock (_boLibLock)
                {
                    using (var conn = new BoLibraryConnectionHelper())
                    {
                        IeEinspruchContainer eEinspruchContainer = null;
                        uint lastKanzlei = 0;
                        foreach (Tuple<UInt32, Int32> entry in eEinspruchNummern.OrderBy((p) => p.Item1))
                        {
                            if (lastKanzlei != entry.Item1)
                            {
                                eEinspruchContainer = null;
                                KanzleiContext ctxt = _lstKanzleien.Where((k) => k._topfId == entry.Item1).FirstOrDefault();
                                if (ctxt != null)
                                {
                                    eEinspruchContainer = (conn.BoLibrary.GetKanzlei(ctxt._kanzleinr) as IKanzlei2).GetEinspruchsContainer();
                                    lastKanzlei = entry.Item1;
                                }
                            }
                            if (eEinspruchContainer == null)
                            {
                                break;
                            }
                            // Unlike deletion, failures do not stop the loop; the returned code is
                            // that of the last Store.
                            IeEinspruch esp = eEinspruchContainer.GetEinspruch(entry.Item2, true);
                            // Objections the container does not return are skipped without
                            // changing nResult.
                            if (esp != null)
                            {
                                esp.Einspruchstatusinfo = eEinspruchMerker.Erledigt;
                                nResult = eEinspruchContainer.Store(esp, false);
                                esp.Dispose();
                            }
                        }
                    }
                }
            }
            return nResult;
        }

        /// <summary>
        /// The result decides number or id lookups for clients, the office number source and
        /// several formatting choices across this class.
        /// </summary>
        public Implementierung GetUmgebung()
        {
            // The source type is fetched once and cached.
            if (_environment == null)
            {
                lock (_boLibLock)
                {
                    using (var conn = new BoLibraryConnectionHelper())
                    {
                        _environment = conn.BoLibrary.SourceType;
                    }
                }
            }
            return _environment.Value;
        }

        /// <summary>
        /// Asks the current office's container to generate the letter for the current objection,
        /// passing an empty string as second argument; true only when it returns 0, and false for
        /// an office without IKanzlei2.
        /// </summary>
        public Boolean StartAnschreiben()
        {
            Boolean bResult = false;
            lock (_boLibLock)
            {
                using (var conn = new BoLibraryConnectionHelper())
                {
                    KanzleiContext ctxt = _lstKanzleien[_currentKanzleiIndex];
                    IKanzlei2 kzl = conn.BoLibrary.GetKanzlei(ctxt._kanzleinr) as IKanzlei2;
                    if (kzl != null)
                    {
                        bResult = (kzl.GetEinspruchsContainer().GenerateAnschreiben(_einspruch, "") == 0);
                    }
                }
            }
            return bResult;
        }

        /// <summary>
        /// Returns the staff member's name from the current office's cache, or on a miss loads it
        /// and caches first and last name joined by one space; false only when the backend returns
        /// no such member.
        /// </summary>
        public bool CheckMitarbeiter(uint mitarbeiterNr, out string mitarbeiterName)
        {
            bool bResult = false;
            mitarbeiterName = string.Empty;
            KanzleiContext ctxt = _lstKanzleien[_currentKanzleiIndex];
            if (ctxt._lstMitarbeiter == null)
            {
                ctxt._lstMitarbeiter = new List<Tuple<string, int>>();

            }
            // Returns null when not cached; the loader below then sets the name.
            mitarbeiterName = ctxt._lstMitarbeiter.Where((p) => p.Item2 == mitarbeiterNr).Select((p) => p.Item1).FirstOrDefault();
            if (mitarbeiterName == null)
            {
                Mitarbeiter mt = LoadMitarbeiter(ctxt._kanzleinr, (int)mitarbeiterNr);
                if (mt != null)
                {
                    mitarbeiterName = mt.Vorname + " " + mt.Nachname;
                    ctxt._lstMitarbeiter.Add(new Tuple<string, int>(mitarbeiterName, (int)mitarbeiterNr));
                    bResult = true;
                }
            }
            else
            {
                bResult = true;
            }
            return bResult;
        }

        /// <summary>
        /// Replaces the list's content with all office names in cache order and returns the index
        /// of the current office in that list, -1 when none is loaded.
        /// </summary>
        public int GetKanzleiAuswahl(List<string> kanzleiNamen)
        {
            LoadKanzleien();
            kanzleiNamen.Clear();
            foreach (KanzleiContext c in _lstKanzleien)
            {
                kanzleiNamen.Add(c._kanzleiname);
            }
            return _currentKanzleiIndex;
        }

        /// <summary>
        /// Null when no office has that pot id.
        /// </summary>
        public String LoadKanzleinameFromCache(UInt32 kanzleiTopfId)
        {
            LoadKanzleien();
            return _lstKanzleien.Where((p) => p._topfId == kanzleiTopfId).Select((p) => p._kanzleiname).FirstOrDefault();
        }

        /// <summary>
        /// Returns the empty string when the office is unknown or its locations cannot be loaded,
        /// but null when the location is not in a loaded list.
        /// </summary>
        public string LoadStandortnameFromCache(UInt32 kanzleiTopfId, UInt32 standortId)
        {
            LoadKanzleien();
            String standortname = string.Empty;
            KanzleiContext ctxt = _lstKanzleien.Where((p) => p._topfId == kanzleiTopfId).FirstOrDefault();
            if (ctxt != null)
            {
                if (ctxt._lstStandorte == null)
                {
                    ctxt._lstStandorte = LoadStandorte(ctxt._kanzleinr);
                }
                if (ctxt._lstStandorte != null)
                {
                    standortname = ctxt._lstStandorte.Where((p) => p.Item2 == standortId).Select((p) => p.Item1).FirstOrDefault();
                }
            }
            return standortname;
        }

        /// <summary>
        /// Uses the office named in mtItem, not the current one, and caches the short name; returns
        /// the empty string when office or staff member is unknown.
        /// </summary>
        public string LoadMitarbeiternameFromCache(IZustaendigkeit mtItem)
        {
            LoadKanzleien();
            String mitarbeiterName = string.Empty;
            KanzleiContext ctxt = _lstKanzleien.Where((p) => p._topfId == mtItem.KanzleiNr).FirstOrDefault();
            if (ctxt != null)
            {
                if (ctxt._lstMitarbeiter == null)
                {
                    ctxt._lstMitarbeiter = new List<Tuple<string, int>>();
                }
                String mt = ctxt._lstMitarbeiter.Where((p) => p.Item2 == mtItem.MitarbeiterNr).Select((p) => p.Item1).FirstOrDefault();
                if (mt == null)
                {
                    Mitarbeiter mit = LoadMitarbeiter(ctxt._kanzleinr, mtItem.MitarbeiterNr);
                    if (mit != null)
                    {
                        mitarbeiterName = mit.Kurzbezeichnung;
                        ctxt._lstMitarbeiter.Add(new Tuple<string, int>(mitarbeiterName, mtItem.MitarbeiterNr));
                    }
                }
                else
                {
                    mitarbeiterName = mt;
                }
            }
            return mitarbeiterName;
        }

        /// <summary>
        /// Out-of-range indexes are ignored, leaving the current office unchanged.
        /// </summary>
        public void SetKanzlei(int index)
        {
            if (0 <= index && index < _lstKanzleien.Count)
            {
                _currentKanzleiIndex = index;
            }
        }

        /// <summary>
        /// Non-numeric text and any number other than 1 to 4, e.g. "0", map to the empty string.
        /// </summary>
        public String MapStatus(string sStatus)
        {
            String msg = string.Empty;
            int n;
            if (int.TryParse(sStatus, out n))
            {
                switch (n)
                {
                    case 1:
                        msg = "eEinspruch angelegt";
                        break;
                    case 2:
                        msg = "Elsterauftrag angelegt";
                        break;
                    case 3:
                        msg = "Elsterauftrag gesendet";
                        break;
                    case 4:
                        msg = "Antwort erhalten";
                        break;
                }
            }
            return msg;
        }

        /// <summary>
        /// Example: a status "0" objection for Umsatzsteuer with period 6 gives true; for
        /// Einkommensteuer, or with period 5, false. A status that is not a number also gives
        /// false.
        /// </summary>
        internal Boolean CheckZeitraum()
        {
            Boolean bResult = false;
            int n;
            
            // Only status 0 is considered.
            if (int.TryParse(_einspruch.Einspruchstatus, out n) && n == 0)
            {
                if (_einspruch.Zeitraum != null)
                {
                    int iZeitraum = _einspruch.Zeitraum.Value;
                    // Months that close a quarter are flagged for every act except the ones listed
                    // here.
                    if (iZeitraum == 3 || iZeitraum == 6 || iZeitraum == 9 || iZeitraum == 12)
                    {
                        switch (_einspruch.Verwaltungsakt)
                        {
                            case eEinspruchType.Keiner:
                            case eEinspruchType.Einkommensteuer:
                            case eEinspruchType.Körperschaftsteuer:
                            case eEinspruchType.Kapitalertragsteuer:
                            case eEinspruchType.Freibetrag:
                                break;
                            default:
                                bResult = true;
                                break;
                        }
                    }
                }
            }
            return bResult;
        }
 

        #region Pickerlogik

        /// <summary>
        /// True for Lohnsteuer, Umsatzsteuer and Keiner; CheckRequest then requires a period.
        /// </summary>
        internal Boolean IstZeitraumRelevant(eEinspruchType theType)
        {
            switch (theType)
            {
                case eEinspruchType.Lohnsteuer:
                case eEinspruchType.Umsatzsteuer:
                    return true;
            }
            // Keiner counts as period-relevant.
            if (theType == eEinspruchType.Keiner)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Every type except Freistellung needs an assessment year; CheckRequest asks this only
        /// outside inheritance and gift.
        /// </summary>
        internal Boolean IstVeranlagungsjahrRelevant(eEinspruchType theType)
        {
            switch (theType)
            {
                case eEinspruchType.Freistellung:
                    return false;
            }
            return true;
        }

        /// <summary>
        /// The name is matched against the provider case-insensitively; an unsupported name is
        /// traced and gives null. Single selection mode is set on every picker returned.
        /// </summary>
        private ObjectPicker GetPicker(String pickerName)
        {
            ObjectPicker rc = null;
            if (_pickerProvider != null)
            {
                if (!_pickerProvider.PickerNames.Contains(pickerName, StringComparer.InvariantCultureIgnoreCase))
                {
                    Static.Trace.TraceInformation(String.Format("Die Auswahl von {0} wird nicht unterstützt", pickerName));
                }
                else
                {
                    rc = _pickerProvider.GetPicker(pickerName);
                    if (rc != null)
                    {
                        rc.MultiSelectMode = false;
                    }
                }
            }
            return rc;
        }

        /// <summary>
        /// Shows the client picker. When the dialog is confirmed with nothing selected the result
        /// stays true and all outputs keep their defaults; otherwise the result is that of
        /// GetMandantType.
        /// </summary>
        public Boolean SelectMandant(IntPtr handle, out UInt32 mdtNr, out String mdtName, out Int32 mdtId, out MandantenType mdtTyp)
        {
            Boolean bResult = false;
            Int32 lookupnr = 0;

            mdtName = string.Empty;
            mdtTyp = MandantenType.Unbekannt;
            mdtNr = 0;
            mdtId = 0;
            var picker = GetPicker("Mandant");
            if (picker != null)
            {
                bResult = picker.ShowDialog(handle);
                if (bResult && picker.GetSelectionCount() > 0)
                {
                    // A non-numeric number leaves 0 without failing; in the client the id is used
                    // for the type lookup instead of the number.
                    UInt32.TryParse(picker.GetSelectionMember("Nummer").ToString(), out mdtNr);
                    mdtName = picker.GetSelectionMember("Name").ToString();
                    lookupnr = (int)mdtNr;
                    if (GetUmgebung() == Implementierung.Client)
                    {
                        Int32.TryParse(picker.GetSelectionMember("PsId").ToString(), out mdtId);
                        lookupnr = mdtId;
                    }
                    bResult = GetMandantType(lookupnr, out mdtTyp);
                }
            }
            return bResult;
        }

        /// <summary>
        /// The client number is handed to the picker as ulong; a non-numeric staff number leaves
        /// sachbearbeiterNr at 0 while the result stays true.
        /// </summary>
        public Boolean SelectMitarbeiter(IntPtr handle, Int32 mdtNr, out Int32 sachbearbeiterNr, out String sachbearbeiterName)
        {
            Boolean bResult = false;
            sachbearbeiterName = string.Empty;
            sachbearbeiterNr = 0;
            var picker = GetPicker("Sachbearbeiter");
            if (picker != null)
            {
                picker.SetMember("MandantenNummer", (ulong)mdtNr);
                bResult = picker.ShowDialog(handle);
                if (bResult)
                {
                    sachbearbeiterName = picker.GetSelectionMember("Mitarbeitername").ToString();
                    Int32.TryParse(picker.GetSelectionMember("Mitarbeiternummer").ToString(), out sachbearbeiterNr);
                }
            }
            return bResult;
        }

        /// <summary>
        /// Passes client, a project number derived from the act, and the source to the document
        /// picker; on confirmation link, type and title are read from the selection.
        /// </summary>
        public Boolean SelectNewDocument(IntPtr handle, int sourceCode, int mandantNr, eEinspruchType verwaltungsakt, out String link, out String linkType, out String title)
        {
            Boolean bResult = false;
            link = string.Empty;
            linkType = string.Empty;
            title = string.Empty;
            var picker = GetPicker("Dokumentauswahl");
            if (picker != null)
            {
                UInt32 nMdtNr = (UInt32)mandantNr;
                // Without a concrete act or for Freistellung UInt32.MaxValue is passed.
                UInt32 nProjektNr = (verwaltungsakt == eEinspruchType.Keiner || verwaltungsakt == eEinspruchType.Freistellung) ? UInt32.MaxValue : (UInt32)GetSachgebiet(verwaltungsakt);
                picker.SetMember("MandantenNummer", nMdtNr);
                picker.SetMember("ProjektNummer", nProjektNr);
                picker.SetMember("Source", sourceCode);
                if (GetUmgebung() == Implementierung.Client)
                {
                    if (_einspruch != null)
                    {
                        // Year and client id of the current objection are added only in the client
                        // environment, and only when an objection is loaded.
                        picker.SetMember("Jahr", _einspruch.Veranlagungsjahr);
                        picker.SetMember("MandantenId", _einspruch.MandantId);
                    }
                }
                bResult = picker.ShowDialog(handle);
                if (bResult)
                {
                    link = picker.GetSelectionMember("Link").ToString();
                    linkType = picker.GetSelectionMember("Type").ToString();
                    title = picker.GetSelectionMember("Title").ToString();
                }
            }
            return bResult;
        }

        /// <summary>
        /// The previous criteria preselect the picker; on confirmation its Selection is returned as
        /// a string.
        /// </summary>
        public Boolean SelectEinspruchAuswahl(IntPtr handle, int nFixedMandant, String oldSelektionCriteria, out String selectionCriteria)
        {
            Boolean bResult = false;
            selectionCriteria = string.Empty;
            var picker = GetPicker("eEinspruchAuswahl");
            if (picker != null)
            {
                picker.Selection = oldSelektionCriteria;
                picker.SetMember("FixedMandant", nFixedMandant);
                bResult = picker.ShowDialog(handle);
                if (bResult)
                {
                    selectionCriteria = (String)picker.Selection;
                }
            }
            return bResult;
        }

        public Boolean SelectFristenbuchAuswahl(IntPtr handle, int mandantNr, out Int32 fristenbuchNummer)
        {
            fristenbuchNummer = 0;
            Boolean bResult = false;
            var picker = GetPicker("eEinspruchBescheidAuswahl");
            if (picker != null)
            {
                picker.SetMember("MandantNr", mandantNr);
                bResult = picker.ShowDialog(handle);
                if (bResult)
                {
                    // Selection must hold a boxed Int32; unboxing any other type throws
                    // InvalidCastException.
                    fristenbuchNummer = (Int32)picker.Selection;
                }
            }
            return bResult;
        }

        #endregion


        /// <summary>
        /// Returns false while any check is running or queued, even with bForceClosing; forcing
        /// only empties the queue.
        /// </summary>
        internal bool CanClose(bool bForceClosing)
        {
            // Reads the counter atomically; closing is allowed only when no background check is
            // running or queued.
            bool bRc = (Interlocked.CompareExchange(ref _numPendingCheckRequests, 0, 0) == 0);
            // On forced close the queued snapshots are disposed so none is left undisposed; a
            // check already running still finishes and disposes its own instance in
            // DisplayResults.
            if (!bRc && bForceClosing)
            {
                IeEinspruch esp = null;
                while (_pendingQueue.TryDequeue(out esp))
                {
                    esp.Dispose();
                }
            }
            return bRc;
        }

        /// <summary>
        /// Counts the running check plus the queued ones; changed only through Interlocked calls.
        /// </summary>
        int _numPendingCheckRequests = 0;
        /// <summary>
        /// Snapshots waiting for the running check to finish; each is disposed either by
        /// DisplayResults after its check or by a forced CanClose.
        /// </summary>
        ConcurrentQueue<IeEinspruch> _pendingQueue;

        /// <summary>
        /// Takes over esp: it is disposed after its check or on a forced close, so the caller
        /// passes an instance it does not use afterwards. Returns false without taking esp when
        /// there is no dialog.
        /// </summary>
        internal bool StartCheckRequest(IeEinspruch esp)
        {
            bool bRc = (_eEinspruchDlg != null);
            if (bRc)
            {
                // Only one check runs at a time: the first request starts a task, later ones are
                // queued and started one after another from DisplayResults.
                if (Interlocked.Increment(ref _numPendingCheckRequests) > 1)
                {
                    _pendingQueue.Enqueue(esp);
                }
                else
                {
                    var checkCtxt = new CheckContext(esp);
                    // intial call
                    var uiTaskScheduler = TaskScheduler.FromCurrentSynchronizationContext();
                    // The check runs on a pool thread and the continuation runs DisplayResults on
                    // the captured UI context; CheckRequest catches every exception, so
                    // task.Result returns the context instead of rethrowing.
                    Task.Factory.StartNew(a => CheckRequest(checkCtxt), checkCtxt)
                                .ContinueWith(task => DisplayResults(task.Result), uiTaskScheduler);
                }
            }
            return bRc;
        }

        #region TaskOperations
        /// <summary>
        /// Pairs the objection snapshot under check with the errors collected for it.
        /// </summary>
        private class CheckContext
        {
            /// <summary>
            /// Keys are FieldCodes values, -1 for validator messages not mapped to a field, and
            /// -100 for an exception.
            /// </summary>
            public Dictionary<int, string> _errors;
            public IeEinspruch _checkInstance;

            public CheckContext(IeEinspruch esp)
            {
                _errors = new Dictionary<int, string>();
                _checkInstance = esp;
            }
        }

        /// <summary>
        /// Runs on a worker thread. Collects errors keyed by FieldCodes; only after at least one
        /// field is filled is the full ELSTER validation run, whose errors are mapped back to
        /// dialog fields. Any exception is reported under key -100 instead of escaping the task.
        /// </summary>
        private CheckContext CheckRequest(CheckContext ctxt)
        {
            bool bCheckFields = false;
            try
            {
                IeEinspruch esp = ctxt._checkInstance;
                // Presence of a client is judged by number on the server and by internal id in the
                // client, matching how GetMandantType looks clients up.
                if (GetUmgebung() == Implementierung.Server)
                {
                    if (esp.MandantNr == 0)
                    {
                        // Dictionary.Add throws on a duplicate key; each code is added at most
                        // once before the ELSTER step, except VERWALTUNGSAKT, whose two warnings
                        // are mutually exclusive because one test requires
                        // GesamtesSteuernummernKreis and the other excludes it.
                        ctxt._errors.Add((int)FieldCodes.MANDANTNUMMER, "Mandant muss angegeben werden.");
                    }
                }
                else
                {
                    if (esp.MandantId == 0)
                    {
                        ctxt._errors.Add((int)FieldCodes.MANDANTNUMMER, "Mandant muss angegeben werden.");
                    }
                }
                // Verwaltungsakt pruefen
                if (esp.Verwaltungsakt == eEinspruchType.Keiner)
                {
                    ctxt._errors.Add((int)FieldCodes.VERWALTUNGSAKT, "Auswahl des Verwaltungsakts ist erforderlich.");
                }
                else
                {
                    if (esp.Verwaltungsakt != eEinspruchType.Freistellung)
                    {
                        if (esp.Einspruchsfuehrer == eEinspruchsBeteiligte.GesamtesSteuernummernKreis && CheckPrivateSteuer(esp.Verwaltungsakt))
                        {
                            // The "WARNING:" prefix marks the message as a warning rather than an
                            // error.
                            ctxt._errors.Add((int)FieldCodes.VERWALTUNGSAKT, "WARNING:Der gewählte Einspruchsführer passt nicht zum gewählten Verwaltungsakt. Bitte überprüfen Sie die Auswahl.");
                        }
                        if (esp.Einspruchsfuehrer != eEinspruchsBeteiligte.GesamtesSteuernummernKreis && CheckUnternehmensSteuer(esp.Verwaltungsakt))
                        {
                            ctxt._errors.Add((int)FieldCodes.VERWALTUNGSAKT, "WARNING:Der gewählte Einspruchsführer passt nicht zum gewählten Verwaltungsakt. Bitte überprüfen Sie die Auswahl.");
                        }
                    }
                    // Choosing any act enables the full ELSTER validation below, even if all other
                    // fields are empty.
                    bCheckFields = true;
                }
                if (esp.Verwaltungsakt == eEinspruchType.Erbschaft || esp.Verwaltungsakt == eEinspruchType.Schenkung)
                {
                    if (esp.Stichdatum == null)
                    {
                        ctxt._errors.Add((int)FieldCodes.STICHTAG, "Die Angabe des Stichtags ist erforderlich.");
                    }
                }
                else if (esp.Verwaltungsakt != eEinspruchType.Freistellung)
                {
                    if (IstZeitraumRelevant(esp.Verwaltungsakt))
                    {
                        if (esp.Zeitraum == null)
                        {
                            ctxt._errors.Add((int)FieldCodes.ZEITRAUM, "Auswahl des Zeitraums ist erforderlich.");
                        }
                        else
                        {
                            bCheckFields = true;
                        }
                    }
                    if (IstVeranlagungsjahrRelevant(esp.Verwaltungsakt))
                    {
                        if (esp.Veranlagungsjahr == 0)
                        {
                            ctxt._errors.Add((int)FieldCodes.VERANLAGUNGSJAHR, "Die Eingabe des Veranlagungsjahrs ist erforderlich.");
                        }
                        else
                        {
                            bCheckFields = true;
                        }
                    }
                }

                // Missing notice date, file number, tax office and reasons are reported, but they
                // do not stop the full validation when other fields enable it.
                if (esp.Bescheiddatum == null)
                {
                    ctxt._errors.Add((int)FieldCodes.BESCHEIDDATUM, "Die Angabe des Bescheiddatums ist erforderlich.");
                }
                if (String.IsNullOrWhiteSpace(esp.Steuernummer))
                {
                    if (esp.Aktenzeichentyp == eEinspruchsAktenzeichentyp.Steuernummer)
                    {
                        ctxt._errors.Add((int)FieldCodes.STEUERNUMMER, "Die Angabe der Steuernummer ist erforderlich.");
                    }
                    else if (esp.Aktenzeichentyp == eEinspruchsAktenzeichentyp.einheitswert)
                    {
                        ctxt._errors.Add((int)FieldCodes.EINHEITSWERTAKTENZEICHEN, "Die Angabe des Einheitswertaktenzeichen ist erforderlich.");
                    }
                    else
                    {
                        ctxt._errors.Add((int)FieldCodes.BEDARFSBEWERTUNGSAKTENZEICHEN, "Die Angabe des Bedarfsbewertungsaktenzeichen ist erforderlich.");
                    }
                }
                else
                {
                    bCheckFields = true;
                }
                if (String.IsNullOrWhiteSpace(esp.Finanzamt))
                {
                    ctxt._errors.Add((int)FieldCodes.FINANZAMT, "Die Angabe des Finanzamts ist erforderlich.");
                }
                else
                {
                    bCheckFields = true;
                }

                if (esp.Begruendungen.Count == 0)
                {
                    ctxt._errors.Add((int)FieldCodes.BEGRUENDUNG, "Mindestens eine Begründung muss angegeben werden.");
                }
                // Validator messages are mapped only when the result is exactly -1; any other
                // result leaves the errors as collected above.
                if (bCheckFields)
                {
                    var errorlist = new List<Tuple<int, int, string>>();
                    if (ValidateElsterAuftrag(esp, errorlist, false) == -1)
                    {
                        foreach (Tuple<int, int, string> entry in errorlist)
                        {
                            int fldCode = -1;
                            // Entries with severity 0 are skipped; the others may carry a
                            // tab-separated field description after the message text.
                            if (entry.Item2 != 0)
                            {
                                // Windows line breaks are normalised to "\n" before the split at
                                // the tab.
                                string msg = entry.Item3.Replace("\r\n", "\n");
                                string fldDescr = string.Empty;
                                string[] arr = msg.Split('\t');
                                if (arr.Length > 1)
                                {
                                    msg = arr[0];
                                    fldDescr = arr[1];
                                }
                                msg = ExtractFieldname(msg, fldDescr, ctxt._checkInstance, out fldCode);
                                // The indexer, not Add, is used because several ELSTER errors can
                                // map to the same field, or to -1 when unmapped; the last one
                                // wins.
                                ctxt._errors[fldCode] = msg;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ctxt._errors.Add(-100, String.Format("Ausnahme aufgetreten: {0}", ex.Message));
            }
            return ctxt;
        }

        /// <summary>
        /// Runs on the UI thread: hands the error map to the dialog as a _SETSTOPICONS event,
        /// disposes the checked snapshot, then starts the next queued check if there is one.
        /// Example: a counter of 3 (one running, two queued) drops to 2 and the next snapshot
        /// starts.
        /// </summary>
        private void DisplayResults(CheckContext ctxt)
        {
            var evtArgs = new eEinspruchEventSpecificArgs<Dictionary<int, string>>(eEinspruchEventArgs.EventType._SETSTOPICONS, ctxt._errors);
            _eEinspruchDlg.DeclareEvent(null, evtArgs);
            ctxt._checkInstance.Dispose();
            // check whether some task stuff is querying ...
            if (Interlocked.Decrement(ref _numPendingCheckRequests) > 0)
            {
                IeEinspruch nextEsp;
                if (_pendingQueue.TryDequeue(out nextEsp))
                {
                    var nextCtxt = new CheckContext(nextEsp);
                    // subsequent call
                    var uiTaskScheduler = TaskScheduler.FromCurrentSynchronizationContext();
                    Task.Factory.StartNew(a => CheckRequest(nextCtxt), nextCtxt)
                                .ContinueWith(task => DisplayResults(task.Result), uiTaskScheduler);
                }
                else
                {
                    // Reached when a forced CanClose emptied the queue while the counter was still
                    // above zero; the reset lets CanClose return true again.
                    Interlocked.Exchange(ref _numPendingCheckRequests, 0);
                }
            }
        }
        #endregion

        #region Fehlerauswertung

        /// <summary>
        /// Turns one validator message into display text and a field code. Example: "'$/Zeitraum$'
        /// darf nicht leer sein" splits into "", "/Zeitraum" and " darf nicht leer sein"; the path
        /// yields label "Zeitraum", code ZEITRAUM and text "Zeitraum darf nicht leer sein". With an
        /// empty description and no markers fieldDescr is just "/", which matches no segment, so
        /// the message is returned unchanged with code -1.
        /// </summary>
        public String ExtractFieldname(String msg, String fieldDescrIn, IeEinspruch esp, out Int32 fieldCode)
        {
            fieldCode = -1;
            String result = String.Empty;

            var fieldnames = new List<String>();
            // Here we map the fieldDescr to the actually visible label for the respective control ...
            bool bIsGeneralField = false;
            // check whether there is just the vaid given ....
            var fieldLabels = new List<String>();
            // The error description uses '_' as path separator; it is rewritten to the
            // '/'-separated XPath-like form used inside messages, e.g. "Einspruchsfuehrer_Name"
            // becomes "/Einspruchsfuehrer/Name".
            var fieldDescr = "/" + fieldDescrIn.Replace('_', '/');
            // Quoting a bare $/Field$ first lets the split below isolate the field path even when
            // the message omitted the surrounding quotes.
            var newMsg = RepairFieldSeparator(msg);
            // The message is split at each '$ and $' (without capturing them), so a marker such as
            // '$/Zeitraum$' yields a bare "/Zeitraum" piece, which is what the StartsWith("/") test
            // below picks up.
            var pattern = @"'\$|\$'";
            var strings = System.Text.RegularExpressions.Regex.Split(newMsg, pattern, System.Text.RegularExpressions.RegexOptions.IgnorePatternWhitespace);
            if (strings.Length > 0)
            {
                fieldnames.Clear();
                for (int i = 0; i < strings.Length; i++)
                {
                    if (!string.IsNullOrEmpty(strings[i]) && strings[i].StartsWith("/"))
                    {
                        fieldnames.Add(strings[i]);
                    }
                }
            }
            if (fieldnames.Count == 0 && !string.IsNullOrEmpty(fieldDescr))
            {
                fieldnames.Add(fieldDescr);
            }
            if (fieldnames.Count > 0)
            {
                // basically there's only one match we use, for generic field names we should know the right mapping ...
                foreach(String fldDescr in fieldnames)
                {
                    // Only the first field that maps to a code decides fieldCode; later fields
                    // still contribute display names.
                    if (fieldCode == -1)
                    {
                        // Address paths such as /Einspruchsfuehrer/Name give an address-block code
                        // and mark the message for the master-data hint appended at the end.
                        fieldCode = RetrieveGeneralFieldCode(fldDescr);
                        bIsGeneralField = (fieldCode != -1);
                    }
                    // Takes the last path segment with an optional index, e.g.
                    // "/Einspruchsfuehrer[2]/Name" gives "/Name", so the field name becomes
                    // "Name".
                    pattern = @"\/\w+(\[\d+\]){0,1}$";
                    for (var m = System.Text.RegularExpressions.Regex.Match(fldDescr, pattern); m.Success; m = m.NextMatch())
                    {
                        string name = string.Empty;
                        if (m.Groups.Count > 0)
                        {
                            name = m.Groups[0].Value;
                            int pos = name.IndexOf('[');
                            if (pos == -1)
                            {
                                pos = name.IndexOf('$');    // could also be an index inside a fieldname
                            }
                            if (pos != -1)
                            {
                                // Cuts the leading "/" and any index, e.g. "/Name[2]" with "[" at
                                // 5 gives Substring(1, 4) = "Name".
                                name = name.Substring(1, pos - 1);
                            }
                            else
                            {
                                name = name.Substring(1);
                            }
                            // VaId is the XML element name of the administrative act and is shown
                            // and looked up as Verwaltungsakt.
                            if (name == "VaId")
                            {
                                name = "Verwaltungsakt";
                            }
                            fieldLabels.Add(name);

                            if (fieldCode == -1)
                            {
                                // Used only when no earlier field gave a code; the element name is
                                // looked up in _dctFieldMap.
                                fieldCode = RetrieveFieldCode(name);
                            }
                        }
                    }
                }
                if (fieldLabels.Count > 0)
                {
                    // a) '$/Begruendung$'. Bitte geben Sie eine Begründungen an. '$/VaId$' '$/Zeitraum$'
                    // b) '$/VaId$' oder '$/Zeitraum$' darf nicht leer sein
                    int count = 0;
                    if (strings.Length > 0)
                    {
                        var sb = new StringBuilder();
                        for (int i = 0; i < strings.Length; i++)
                        {
                            if (!string.IsNullOrEmpty(strings[i]))
                            {
                                if (strings[i].StartsWith("/"))
                                {
                                    // Each '/'-piece is replaced in order by its resolved display
                                    // name; once the last name is reached the counter stays on it,
                                    // so surplus markers repeat the last name instead of running
                                    // past the list.
                                    sb.Append(fieldLabels[count++]);
                                    if (count == fieldLabels.Count)
                                    {
                                        count--;
                                    }
                                }
                                else
                                {
                                    sb.Append(strings[i]);
                                }
                            }
                        }
                        result = sb.ToString();
                    }
                }
            }
            else
            {
                // looking for $VaId$ or $MandantNr$
                var sb = new StringBuilder(@"\bVaId\b");
                // Builds the alternation \bVaId\b|\bVerwaltungsakt\b|... from the map keys;
                // Regex.Match returns the leftmost field name found in the message.
                AppendFieldList(sb);
                var mx = System.Text.RegularExpressions.Regex.Match(newMsg, sb.ToString());
                if (mx.Success && mx.Groups.Count > 0)
                {
                    string name = mx.Groups[0].Value;
                    if (name == "VaId")
                    {
                        name = "Verwaltungsakt";
                    }
                    fieldLabels.Add(name);

                    fieldCode = RetrieveFieldCode(name);
                }
            }
            // Without resolved labels the message after RepairFieldSeparator is used as it is.
            if (string.IsNullOrEmpty(result))
            {
                result = newMsg;
            }
            // Address-block errors get a hint naming which master data (office, spouse or client)
            // to check, plus the affected fields.
            if (bIsGeneralField)
            {
                // Example: "Wert fehlt" with description "Einspruchsfuehrer_Name" and the client
                // as objector ends as "Wert fehlt\nBitte überprüfen Sie die Stammdaten des
                // Mandanten in Bezug auf Name."
                result = AppendErrorMessage(result, esp, fieldLabels, fieldCode);
            }
            return result;
        }

        /// <summary>
        /// Example: "Feld $/Bescheiddatum$ fehlt" becomes "Feld '$/Bescheiddatum$' fehlt", which
        /// the split in ExtractFieldname then separates into "Feld ", "/Bescheiddatum" and "
        /// fehlt".
        /// </summary>
        String RepairFieldSeparator(String msg)
        {
            String result = string.Empty;
            int startPos = msg.IndexOf("$/");
            // Only repairs the first "$/" occurrence and only when it is not at position 0 and not
            // already preceded by a quote; otherwise the message is returned unchanged.
            if (startPos > 0 && msg[startPos - 1] != '\'')
            {
                // Looks for the closing "$" after the "$/" pair; without one the message stays
                // unchanged.
                int endPos = msg.IndexOf('$', startPos + 2);

                if (endPos > startPos)
                {
                    // encapsule whole field
                    result = msg.Substring(0, startPos)
                            + "'" + msg.Substring(startPos, endPos - startPos + 1) + "'"
                            + msg.Substring(endPos + 1)
                            ;
                }
            }
            if (string.IsNullOrEmpty(result))
            {
                result = msg;
            }
            return result;
        }

        /// <summary>
        /// The first pattern is tested first; "/Einspruchsfuehrer[2]/Name" fails it because "[2]"
        /// is neither "[1]" nor "/", and so reaches the spouse test. Recipient paths match with any
        /// index.
        /// </summary>
        protected virtual Int32 RetrieveGeneralFieldCode(String fieldDescr)
        {
            // Einspruchsfuehrer without an index or with [1] is the first objector; [2] is tested
            // separately below and maps to the spouse.
            var pattern = @"/Einspruchsfuehrer(\[1\]){0,1}/\w+";
            if (System.Text.RegularExpressions.Regex.IsMatch(fieldDescr, pattern))
            {
                return (int)FieldCodes.EINSPRUCHSFUEHRER;
            }

            pattern = @"/Einspruchsfuehrer\[2\]/\w+";
            if (System.Text.RegularExpressions.Regex.IsMatch(fieldDescr, pattern))
            {
                return (int)FieldCodes.EHEGATTE;
            }

            pattern = @"/Empfangsbevollmaechtigter(\[\d+\]){0,1}/\w+";
            if (System.Text.RegularExpressions.Regex.IsMatch(fieldDescr, pattern))
            {
                return (int)FieldCodes.EMPFANGSBEVOLLMAECHTIGTEN;
            }
            return -1;
        }

        /// <summary>
        /// The lookup is exact and case-sensitive, e.g. "zeitraum" gives -1.
        /// </summary>
        protected virtual Int32 RetrieveFieldCode(String fieldname)
        {
            int fieldCode = -1;
            FieldCodes fc;
            if (_dctFieldMap.TryGetValue(fieldname, out fc))
            {
                fieldCode = (int)fc;
            }
            return fieldCode;
        }

        /// <summary>
        /// Appends one word-bounded alternative per key to the pattern the caller has started.
        /// </summary>
        protected virtual void AppendFieldList(StringBuilder fieldList)
        {
            foreach(var key in _dctFieldMap.Keys)
            {
                fieldList.AppendFormat(@"|\b{0}\b", key);
            }
        }

        /// <summary>
        /// Adds a master-data hint to address-block messages: the spouse for EHEGATTE, otherwise by
        /// the objector's party for EINSPRUCHSFUEHRER or the recipient's party for any other code.
        /// The labels follow, joined by commas, then a closing period. Nothing is added when esp is
        /// null.
        /// </summary>
        protected virtual String AppendErrorMessage(String msgIn, IeEinspruch esp, List<string> fieldnames, int fldCode)
        {
            var sb = new StringBuilder(msgIn);
            if (esp != null)
            {
                if (fldCode == (int)FieldCodes.EHEGATTE)
                {
                    sb.Append("\nBitte überprüfen Sie die Stammdaten beim Ehegatten des Mandanten");
                }
                else
                {
                    eEinspruchsBeteiligte type = (fldCode == (int)FieldCodes.EINSPRUCHSFUEHRER) ? esp.Einspruchsfuehrer : esp.Emfangsbevollmaechtigter;
                    if (type == eEinspruchsBeteiligte.Kanzlei)
                    {
                        sb.Append("\nBitte überprüfen Sie die Stammdaten der Kanzlei");
                    }
                    else if (type == eEinspruchsBeteiligte.Partner)
                    {
                        sb.Append("\nBitte überprüfen Sie die Stammdaten beim Ehegatten des Mandanten");
                    }
                    else
                    {
                        sb.Append("\nBitte überprüfen Sie die Stammdaten des Mandanten");
                    }
                }
                if (fieldnames.Count > 0)
                {
                    int iCount = 0;
                    foreach(String fld in fieldnames)
                    {
                        if (iCount++ == 0)
                        {
                            sb.AppendFormat(" in Bezug auf {0}", fld);
                        }
                        else
                        {
                            sb.AppendFormat(", {0}", fld);
                        }
                    }
                }
                sb.Append(".");
            }
            return sb.ToString();
        }

        /// <summary>
        /// The declared order gives the values 0 to 14 that CheckRequest uses as error-map keys
        /// next to -1 and -100; reordering changes the keys the dialog receives.
        /// </summary>
        public enum FieldCodes
        {
            VERWALTUNGSAKT
            , ZEITRAUM
            , VERANLAGUNGSJAHR
            , BESCHEIDDATUM
            , STEUERNUMMER
            , STICHTAG
            , EINHEITSWERTAKTENZEICHEN
            , BEDARFSBEWERTUNGSAKTENZEICHEN
            , FINANZAMT
            , BEGRUENDUNG
            , ADV
            , MANDANTNUMMER
            , EINSPRUCHSFUEHRER
            , EHEGATTE
            , EMPFANGSBEVOLLMAECHTIGTEN
        }

        /// <summary>
        /// Maps XML element names in validator messages to dialog field codes; "VaId" is renamed to
        /// "Verwaltungsakt" before lookup. The keys also form the regex alternation in
        /// AppendFieldList, so they must remain plain word characters.
        /// </summary>
        private static readonly Dictionary<String, FieldCodes> _dctFieldMap = 
            new Dictionary<string, FieldCodes> {
                                                    { "Verwaltungsakt", FieldCodes.VERWALTUNGSAKT },
                                                    { "Zeitraum", FieldCodes.ZEITRAUM },
                                                    { "Jahr", FieldCodes.VERANLAGUNGSJAHR },
                                                    { "Bescheiddatum", FieldCodes.BESCHEIDDATUM },
                                                    { "Steuernummer", FieldCodes.STEUERNUMMER },
                                                    { "Stichtag", FieldCodes.STICHTAG },
                                                    { "Einheitswertaktenzeichen", FieldCodes.EINHEITSWERTAKTENZEICHEN },
                                                    { "Bedarfsbewertungsaktenzeichen", FieldCodes.BEDARFSBEWERTUNGSAKTENZEICHEN },
                                                    { "Finanzamt", FieldCodes.FINANZAMT },
                                                    { "Begruendung", FieldCodes.BEGRUENDUNG },
                                                    { "AdV", FieldCodes.ADV },
                                                    { "MandantNr", FieldCodes.MANDANTNUMMER }
            };

        #endregion
    }
}
