/*
 * Fills in missing details of validation error entries in an XML document by looking them up in an
 * Excel workbook. LoadXElement parses the XML and, for each FehlerRegelpruefung child of the root,
 * calls GetMissingValues with the entry's field identifier and either its rule name or its error
 * id. GetMissingValues gets the workbook file from GetJahresdokumentationPath, which builds the
 * path from registry values, the ufa and the version. It then queries the workbook's sheets over
 * OLE DB and returns up to four values. LoadXElement adds these as child elements and writes the
 * document back to the ref string only when every entry succeeds; otherwise it returns an error
 * code and leaves the string unchanged.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using RConnect.Definitions;
using Microsoft.Win32;

namespace Common.Business.Global.Elster.ValidationXmlErgaenzung
{
    /// <summary>
    /// Stellt eine ValidationErgaenzungXml bereit, damit Fehlermeldungen aus der XML-Validierung strukturiert dargestellt werden können.
    /// </summary>
    public class ValidationXmlErgaenzung
    {

        /// <summary>
        /// Fügt der Validierungs XML-Datei die fehlenden Elemente (Formularname, Beschreibung, Vordruckzeile und Prüfbedingung) hinzu.
        /// </summary>
        /// <param name="ufa">Ufa</param>
        /// <param name="version">mit der Ufa verknüpfte Versionsnummer</param>
        /// <param name="validationXml">ValidationXml, bei der ergänzt werden soll.</param>
        /// <returns></returns>
        public int LoadXElement(string ufa, string version, ref string validationXml)
        {
            //Abbruch, falls die Versionsnummer nicht nur aus Ziffern besteht.
            if (!version.All(char.IsNumber))
            {
                // This check runs before the XML is touched. An empty version passes it, because
                // All holds for an empty sequence. The digits later go unchanged into the workbook
                // file name and, for some ufa values, are parsed as int.
                return (int)Enums.ErrorCodes.YEARISNOTINPERIOD;
            }
            else if (!string.IsNullOrEmpty(validationXml))
            {
                // Malformed XML makes Parse throw. That happens outside the per-entry try, so the
                // exception reaches the caller instead of becoming an error code.
                XDocument doc = XDocument.Parse(validationXml);
                // All child lookups below use the root's namespace, so entries in any other
                // namespace are not found.
                XNamespace ns = doc.Root.Name.Namespace;

                var fehlerregelpruefung = doc.Root.Elements(ns + "FehlerRegelpruefung");
                if (fehlerregelpruefung != null)
                {
                    // If there are no matching children, the loop does nothing and the document is
                    // still saved back with SUCCESSFULLADDED. Each entry makes its own
                    // GetMissingValues call, which opens the workbook again.
                    foreach (var element in fehlerregelpruefung)
                    {
                        // Any exception for one element, such as a missing child whose Value is
                        // read, ends the run with IDNOTFOUND like an unsuccessful lookup.
                        try
                        {
                            string id = element.Element(ns + "Feldidentifikator").Value;

                            Dictionary<string, string> formularParameter;

                            //Abfrage, ob Regelname verwendet wird oder Feldidentifikator ohne Regelname
                            //(ohne Regelname wird stattdessen die FachlicheFehlerId an GetMissingValues übergeben)
                            if (element.Element(ns + "RegelName").Value.Contains("/"))
                            {
                                string regelname = element.Element(ns + "RegelName").Value;
                                formularParameter = GetMissingValues(id, regelname, ufa, version);
                            }                           
                            else
                            {
                                string fallName = element.Element(ns + "FachlicheFehlerId").Value;
                                formularParameter = GetMissingValues(id, fallName, ufa, version);
                            }

                            //Hinzufügen der Werte als XElement
                            if (formularParameter.Count != 0)
                            {
                                //Formularname
                                if (element.Element(ns + "Formularname") == null)
                                {
                                    // A non-empty dictionary may still lack a key, e.g.
                                    // "Pruefbedingung" when no rule row matched; the indexer then
                                    // throws and the catch below returns IDNOTFOUND.
                                    element.Add(new XElement(ns + "Formularname", formularParameter["Formularname"]));
                                }
                                else
                                {
                                    return (int)Enums.ErrorCodes.FORMULARELEMENTEXISTS;
                                }

                                //Beschreibung
                                if (element.Element(ns + "Beschreibung") == null)
                                {
                                    element.Add(new XElement(ns + "Beschreibung", formularParameter["Beschreibung"]));
                                }
                                else
                                {
                                    return (int)Enums.ErrorCodes.BESCHREIBUNGSELEMENTEXISTS;
                                }

                                //Vordruckzeile
                                if (element.Element(ns + "Vordruckzeile") == null)
                                {
                                    element.Add(new XElement(ns + "Vordruckzeile", formularParameter["Vordruckzeile"]));
                                }
                                else
                                {
                                    return (int)Enums.ErrorCodes.VORDRUCKZEILEELEMENTEXISTS;
                                }

                                //Prüfbedingung
                                if (element.Element(ns + "Pruefbedingung") == null)
                                {
                                    element.Add(new XElement(ns + "Pruefbedingung", formularParameter["Pruefbedingung"]));
                                }
                                else
                                {
                                    return (int)Enums.ErrorCodes.PRÜFBEDINGUNGSELEMENTEXISTS;
                                }
                            }
                            else
                            {
                                return (int)Enums.ErrorCodes.IDNOTFOUND;
                            }
                        }
                        catch (Exception)
                        {
                            return (int)Enums.ErrorCodes.IDNOTFOUND;
                        }
                    }
                }
                else
                {
                    return (int)Enums.ErrorCodes.NOTFOUNDELEMENT;
                }

                // This point is reached only when every entry received all four children.
                // XDocument.Save re-serializes the whole document, so the indentation and the XML
                // declaration (with StringWriter's UTF-16 encoding) come from the serializer, not
                // from the input string.
                using (StringWriter writer = new StringWriter())
                {
                    doc.Save(writer);
                    validationXml = writer.ToString();
                }

                //Durchlaufen von ValidationXml wurde abgeschlossen 
                //(Elemente wurden nur hinzugefügt, wenn sie bislang nicht exisiterten).
                return (int)Enums.ErrorCodes.SUCCESSFULLADDED;
            }
            else 
            {
                return (int)Enums.ErrorCodes.XMLNOTFOUND;
            }   
        }

        /// <summary>
        /// Fragt Excel-Datei ab.
        /// </summary>
        /// <param name="findId">Feldidentifikator</param>
        /// <param name="regelName">Regelname oder Fachliche Fehler-Id</param>
        /// <param name="ufa">Ufa</param>
        /// <param name="version">zugehörige Version</param>
        /// <returns></returns>
        private Dictionary<string, string> GetMissingValues(string findId, string regelName, string ufa, string version)
        {
            // This call is made before the try, so failures while building the path, such as an
            // empty registry result or int.Parse on an over-long version, propagate to
            // LoadXElement, which maps them to IDNOTFOUND.
            string jahresdokumentationPfad = GetJahresdokumentationPath(ufa, version);
            // Dictionary.Add throws on a repeated key. So when a second sheet yields the same key,
            // control goes to the catch below, the sheet scan stops, and whatever was collected so
            // far is returned.
            Dictionary<string, string> formularParameter = new Dictionary<string, string>();
            string command;
            OleDbConnection oleDBConn = null;
            try
            {
                OleDbConnectionStringBuilder connectionStringBuilder = new OleDbConnectionStringBuilder();
                connectionStringBuilder.Provider = "Microsoft.ACE.OLEDB.12.0";
                connectionStringBuilder.DataSource = jahresdokumentationPfad;
                // HDR=YES makes the first row of each sheet the column names, so the queries below
                // address Name, Kontext, Beschreibung, Vordruckzeile and Prüfbedingung by their
                // header text. The ACE OLE DB provider must be installed for Open to succeed.
                connectionStringBuilder.Add("Extended Properties", "Excel 12.0;HDR=YES");

                oleDBConn = new OleDbConnection(connectionStringBuilder.ConnectionString);
                oleDBConn.Open();

                // The Tables schema lists each worksheet or named range by TABLE_NAME. Sheets are
                // classified by substring, and each one enters at most one branch, tested in the
                // order Felder, Regeln, Formale Fehler.
                foreach (DataRow drSheet in oleDBConn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, null).Rows)
                {
                    if (drSheet["TABLE_NAME"].ToString().Contains("- Felder"))
                    {
                        //Kontrolle, ob der Feldidentifikator einen Pfad mit Kontext enthält
                        if (findId.Contains("/"))
                        {
                            //Anpassung f. Einlesen in Excel
                            string[] identifikatorTeile = findId.Split('/');
                            string name = identifikatorTeile.Last();
                            // Example: "/a/b/c/d" splits into "", "a", "b", "c", "d" (5 parts).
                            // The name is "d", and Skip(2).Take(2) gives the kontext "b/c". For
                            // "a/b", Take(-1) yields nothing and the kontext is empty.
                            string kontext = string.Join("/", identifikatorTeile.Skip(2).Take(identifikatorTeile.Count() - 3).ToArray());

                            // OLE DB binds '?' placeholders by position, not by parameter name, so
                            // the AddWithValue calls must stay in the order Name, Kontext. The
                            // sheet name comes from the schema and is bracketed because it
                            // contains spaces and '$'.
                            command = "SELECT * FROM [" + drSheet["TABLE_NAME"].ToString() + "] WHERE Name = ? AND Kontext = ?";
                            OleDbCommand myCommand = new OleDbCommand
                            {
                                Connection = oleDBConn,
                                CommandText = command
                            };
                            myCommand.Parameters.AddWithValue("@Name", name);
                            myCommand.Parameters.AddWithValue("@Kontext", kontext);

                            var myReader = myCommand.ExecuteReader();
                            // Only the first matching row is used; any later rows with the same
                            // Name and Kontext are ignored.
                            if (myReader.Read())
                            {
                                // Example: the TABLE_NAME "'Formular A - Felder$'" loses "-
                                // Felder$" and the quotes, and Trim then gives "Formular A".
                                formularParameter.Add("Formularname", drSheet["TABLE_NAME"].ToString().Replace("- Felder$", "").Replace("'", "").Trim());
                                formularParameter.Add("Beschreibung", myReader["Beschreibung"].ToString());
                                formularParameter.Add("Vordruckzeile", myReader["Vordruckzeile"].ToString());
                            }
                        }
                        //Falls der Feldidentifikator keinen Pfad enthält.
                        else
                        {
                            // Without '/', the identifier is matched on Name alone with no Kontext
                            // condition, so the first row with that Name wins whatever its
                            // context.
                            command = "SELECT * FROM [" + drSheet["TABLE_NAME"].ToString() + "] WHERE Name = ?";
                            OleDbCommand myCommand = new OleDbCommand
                            {
                                Connection = oleDBConn,
                                CommandText = command
                            };
                            myCommand.Parameters.AddWithValue("@Name", findId);

                            var myReader = myCommand.ExecuteReader();
                            if (myReader.Read())
                            {
                                formularParameter.Add("Formularname", drSheet["TABLE_NAME"].ToString().Replace("- Felder$", "").Replace("'", "").Trim());
                                formularParameter.Add("Beschreibung", myReader["Beschreibung"].ToString());
                                formularParameter.Add("Vordruckzeile", myReader["Vordruckzeile"].ToString());
                            }
                        }
                    }
                    else if (drSheet["TABLE_NAME"].ToString().Contains("- Regeln"))
                    {
                        // Rule sheets are queried only for path-style values. An error id without
                        // '/' adds nothing here; it gets its text from the 'Formale Fehler' branch
                        // instead.
                        if (regelName.Contains("/"))
                        {
                            string[] regelTeile = regelName.Split('/');
                            string name = regelTeile.Last();
                            // This is the same split as for the field identifier: "/x/y/z" gives
                            // the name "z" and the kontext "y".
                            string kontext = string.Join("/", regelTeile.Skip(2).Take(regelTeile.Count() - 3).ToArray());

                            command = "SELECT * FROM [" + drSheet["TABLE_NAME"].ToString() + "] WHERE Name = ? AND Kontext = ?";
                            OleDbCommand myCommand = new OleDbCommand
                            {
                                Connection = oleDBConn,
                                CommandText = command
                            };
                            myCommand.Parameters.AddWithValue("@Name", name);
                            myCommand.Parameters.AddWithValue("@Kontext", kontext);

                            var myReader = myCommand.ExecuteReader();
                            if (myReader.Read())
                            {
                                // The sheet column is spelled 'Prüfbedingung', but the key is
                                // written 'Pruefbedingung', which is the key LoadXElement reads.
                                formularParameter.Add("Pruefbedingung", myReader["Prüfbedingung"].ToString());                                    
                            }
                        }
                    }
                    else if (drSheet["TABLE_NAME"].ToString().Contains("Formale Fehler") && !regelName.Contains("/"))
                    {
                        // No query is made here. The presence of such a sheet alone supplies this
                        // fixed message as Pruefbedingung.
                        formularParameter.Add("Pruefbedingung", "Es wurde keine Prüfbedingung gefunden. Die Prüfbedingung steht in der Formulartabelle 'Formale Fehler'.");
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors here are only traced. The caller receives whatever was added before the
                // failure, which may be an empty dictionary.
                Static.Trace.TraceEvent(TraceEventType.Error, 1, ex.ToString());
            }
            finally
            {
                // Closing the connection also closes the readers opened on it.
                if (oleDBConn != null)
                {
                    oleDBConn.Close();
                }
            }

            return formularParameter;
        }

        /// <summary>
        /// Gibt den Pfad der Jahersdokumentation zurück (Abfrage der Registry für die Pfadangabe neu).
        /// </summary>
        /// <param name="ufa">Ufa</param>
        /// <param name="version">Version</param>
        /// <returns></returns>
        private static string GetJahresdokumentationPath(string ufa, string version)
        {
            string jahresdokumentationPfad = Properties.Settings.Default.JahresdokumentationPfad;

            // Remote connections take the directory from an App Paths registry entry, and local
            // ones from an installation registry key. In both cases the 32-bit (Wow6432Node) view
            // is tried before the native view.
            if (ResourceConnection.DetectConnectionType() == ResourceConnection.ConnectionType.Remote)
            {
                // Registry.GetValue returns null when the key is absent and the given default ""
                // when only the value is absent; both cases count as not found.
                object bindir = Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Wow6432Node\Microsoft\Windows\CurrentVersion\App Paths\10it.exe", "Path", "");
                if (bindir == null || String.IsNullOrEmpty(bindir.ToString()))
                {
                    bindir = Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\10it.exe", "Path", "");
                }

                jahresdokumentationPfad = Path.Combine(bindir.ToString(), "BinElster\\Jahresdokumentationen");
            }
            else
            {
                // There are four lookups in order: two value names under the 32-bit view, then the
                // same two under the native view. The first non-empty result is used. If all four
                // are empty, an exception is thrown, which LoadXElement turns into IDNOTFOUND.
                object zmispath = Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Wow6432Node\DORRINEX\setup\Destinations", "ZMISPATH", "");
                if (zmispath == null || String.IsNullOrEmpty(zmispath.ToString()))
                {
                    zmispath = Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Wow6432Node\DORRINEX\setup\Destinations", "ZMIS", "");
                    if (zmispath == null || String.IsNullOrEmpty(zmispath.ToString()))
                    {
                        zmispath = Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\DORRINEX\setup\Destinations", "ZMISPATH", "");
                        if (zmispath == null || String.IsNullOrEmpty(zmispath.ToString()))
                        {
                            zmispath = Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\DORRINEX\setup\Destinations", "ZMIS", "");
                            if (zmispath == null || String.IsNullOrEmpty(zmispath.ToString()))
                            {
                                throw new Exception("ZMIS-Pfad konnte aus Registry nicht gelesen werden!");
                            }
                        }
                    }
                }

                jahresdokumentationPfad = Path.Combine(zmispath.ToString(), "Eric\\Jahresdokumentationen");

            }

            // The file name depends on ufa. The checks run from top to bottom and the first match
            // wins, and short-circuit && means int.Parse runs only for "57" and "58". Example: ufa
            // "57" with version "2015" gives Jahresdokumentation_UStVA_2015.xlsb, while version
            // "2013" falls through to the last branch and gives Jahresdokumentation_57_2013.xlsb.
            if (ufa == "999")
            {
                jahresdokumentationPfad = Path.Combine(jahresdokumentationPfad, "Jahresdokumentation_KapEStA_" + version + ".xlsb");
            }
            else if (ufa == "57" && int.Parse(version) >= 2014)
            {
                jahresdokumentationPfad = Path.Combine(jahresdokumentationPfad, "Jahresdokumentation_UStVA_" + version + ".xlsb");
            }
            else if (ufa == "58" && int.Parse(version) >= 2014)
            {
                jahresdokumentationPfad = Path.Combine(jahresdokumentationPfad, "Jahresdokumentation_UStVA_" + version + ".xlsb");
            }
            else if (ufa == "13")
            {
                jahresdokumentationPfad = Path.Combine(jahresdokumentationPfad, "Jahresdokumentation_34a_" + version + ".xlsb");
            }
            else if (ufa.StartsWith("FsE_", System.StringComparison.CurrentCultureIgnoreCase))
            {
                //Mit FSE_ kommend
                jahresdokumentationPfad = Path.Combine(jahresdokumentationPfad, "Jahresdokumentation_" + ufa + "_201702.xlsb");
            }
            else
            {
                // In the default pattern, ufa "42" with version "2020" gives
                // Jahresdokumentation_42_2020.xlsb inside the chosen directory.
                jahresdokumentationPfad = Path.Combine(jahresdokumentationPfad, "Jahresdokumentation_" + ufa + "_" + version + ".xlsb");
            }
            return jahresdokumentationPfad;
        }
    }
}
