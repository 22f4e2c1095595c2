/*
 * Forms a node in a position tree, linked to its parent by a ParentId that matches the parent's
 * Id. Display labels are derived from the node's own Bezeichnung and its Ansicht settings.
 * Subclasses override Clone to copy their extra fields alongside the ones copied here.
 */
using System;
using System.Collections.Generic;
using Dorrinex.BusinessModel.Beratung.Base.Enums;
using System.Xml.Serialization;

namespace Dorrinex.BusinessModel.Beratung.Base
{
    /// <summary>
    /// Datenstruktur für Positionen im Baum
    /// </summary>
    public class Position : ICloneable
    {
        /// <summary>
        /// Eindeutige Id
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// Id des Parent-Elements
        /// </summary>
        public string ParentId { get; set; }

        /// <summary>
        /// Liste der zugewiesenen Konten
        /// </summary>
        [XmlIgnore]
        public List<KontoBase> Konten { get; set; }

        /// <summary>
        /// Like Konten, this list is left null by the Position constructor and is not copied by
        /// Clone.
        /// </summary>
        [XmlIgnore] public List<KontoBase> KontenPlanmandant { get; set; }

        /// <summary>
        /// Bezeichnung
        /// </summary>
        public string Bezeichnung { get; set; }


        [XmlIgnore]
        public string BezeichnungAnzeige
        {
            get
            {
                string bezeichnung;
                // OhneBezeichnung hides the label entirely, even when a custom label is set.
                if (Ansicht.OhneBezeichnung)
                {
                    bezeichnung = string.Empty;
                }
                else
                {
                    // An empty custom label falls back to the stored Bezeichnung; with Bezeichnung
                    // Umsatz and Ansicht.Bezeichnung Erlöse, the result is Erlöse.
                    if (string.IsNullOrEmpty(Ansicht.Bezeichnung))
                    {
                        bezeichnung = Bezeichnung;
                    }
                    else
                    {
                        bezeichnung = Ansicht.Bezeichnung;
                    }
                }
                return bezeichnung;
            }
        }

        [XmlIgnore]
        public string BezeichnungAnzeigeReport
        {
            get
            {
                string bezeichnung;
                if (Ansicht.OhneBezeichnung)
                {
                    bezeichnung = string.Empty;
                }
                else
                {
                    // The report label falls back to BezeichnungAnzeige, which gives the chain
                    // BezeichnungReport, then Ansicht.Bezeichnung, then Bezeichnung; with only
                    // Bezeichnung set, the report shows Bezeichnung.
                    if (string.IsNullOrEmpty(Ansicht.BezeichnungReport))
                    {
                        bezeichnung = BezeichnungAnzeige;
                    }
                    else
                    {
                        bezeichnung = this.Ansicht.BezeichnungReport;
                    }
                }
                return bezeichnung;
            }
        }
        
        /// <summary>
        /// Zugewiesene Taxonomie (free text)
        /// </summary>
        public string Taxonomie { get; set; }

        /// <summary>
        /// PositionsTyp
        /// </summary>
        public PositionsTyp PositionsTyp { get; set; }        

        /// <summary>
        /// Ansicht
        /// </summary>
        public Ansicht Ansicht { get; set; }

        /// <summary>
        /// Eigenschaften der Werte
        /// </summary>
        public WertEigenschaften WertEigenschaften { get; set; }

        /// <summary>
        /// Die einzelnen Werte des Wertefelds der Position
        /// </summary>
        [XmlIgnore]
        public List<SpaltenWert> Werte { get; set; }
        
        /// <summary>
        /// Ansicht and WertEigenschaften are created here because the label getters and Clone
        /// dereference them; Konten, KontenPlanmandant and Werte are not set by this constructor.
        /// </summary>
        public Position()
        {
            Id = Guid.NewGuid().ToString();
            Ansicht = new Ansicht();
            WertEigenschaften = new WertEigenschaften();
        }

        /// <summary>
        /// Erstellen einer Kopie des Objektes
        /// </summary>
        /// <returns>Kopie des Objektes</returns>
        public virtual object Clone()
        {
            // The copy keeps the same Id, deep-copies Ansicht and WertEigenschaften, and gets no
            // lists, so Konten and Werte are null in it.
            return new Position
            {
                Id = Id,
                ParentId = ParentId,
                Bezeichnung = Bezeichnung,
                Taxonomie = Taxonomie,
                PositionsTyp = PositionsTyp,
                Ansicht = Ansicht.Clone() as Ansicht,
                WertEigenschaften = WertEigenschaften.Clone() as WertEigenschaften
            };
        }
    }
}
