/*
 * Loads and saves a plugin's named settings as an XML file under the application's settings
 * directory, each setting holding an ordered list of string values. The PluginSettings constructor
 * reads every Setting element and then makes sure a SendMail entry exists, adding an empty one if
 * the file lacked it. Changes stay in memory until Save rewrites the whole file. PluginSetting
 * wraps its value list behind index access and enumeration, and Save uses that enumeration to
 * write the values back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Dorrinex.EnterpriseManager.Foundation.Plugin
{
    public enum PluginSettingType
    {
        String
    }

    /// <summary>
    /// Namen der Einstellungen, die jedes Plugin kennt.
    /// </summary>
    public static class PluginSettingName
    {
        /// <summary>Ergebnisprotokoll des Plugins per E-Mail versenden.</summary>
        public const string SendMail = "SendMail";
    }

    /// <summary>
    /// Eine benannte Einstellung mit einer Liste von Werten.
    /// </summary>
    public class PluginSetting : IEnumerable<string>
    {
        private readonly List<string> _values;

        public PluginSettingType Type { get; private set; }

        public string Name { get; private set; }

        public PluginSetting(PluginSettingType type, string name, List<string> values)
        {
            Type = type;
            Name = name;
            // A null list becomes empty. A non-null list is kept as-is, so changes through the
            // caller's list and through this setting affect each other.
            _values = values ?? new List<string>();
        }

        public string GetValueAt(int index)
        {
            // An index out of range throws ArgumentOutOfRangeException. SetValueAt does not grow
            // the list; use AddValue for that.
            return _values[index];
        }

        public void SetValueAt(int index, string value)
        {
            _values[index] = value;
        }

        public void AddValue(string value)
        {
            _values.Add(value);
        }

        public IEnumerator<string> GetEnumerator()
        {
            return _values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// Die Einstellungen eines Plugins, gespeichert unter seinem Namen
    /// (Datei Plugins\&lt;Name&gt;.xml im Einstellungsordner der Anwendung).
    /// </summary>
    public class PluginSettings
    {
        private readonly List<PluginSetting> _settings = new List<PluginSetting>();
        private readonly string _file;

        public PluginSettings(string pluginName)
        {
            // pluginName is used unchanged as the file name.
            _file = Path.Combine(Framework.Application.SettingsDirectory, "Plugins", pluginName + ".xml");
            if (File.Exists(_file))
            {
                foreach (var element in XDocument.Load(_file).Root.Elements("Setting"))
                {
                    // Enum.Parse throws for a missing or unknown Type attribute, which aborts the
                    // whole load. A missing Name attribute becomes null.
                    _settings.Add(new PluginSetting(
                        (PluginSettingType)Enum.Parse(typeof(PluginSettingType), (string)element.Attribute("Type")),
                        (string)element.Attribute("Name"),
                        element.Elements("Value").Select(x => x.Value).ToList()));
                }
            }
            // Runs after loading, so a stored SendMail setting keeps its values and only a missing
            // one gets an empty default.
            if (this[PluginSettingName.SendMail] == null)
            {
                _settings.Add(new PluginSetting(PluginSettingType.String, PluginSettingName.SendMail, null));
            }
        }

        /// <summary>
        /// Die Einstellung dieses Namens, null wenn es sie nicht gibt.
        /// </summary>
        public PluginSetting this[string name]
        {
            // Case-sensitive, and the first match wins. Add does not reject duplicates, so a later
            // setting with the same name is never returned here but is still saved.
            get { return _settings.FirstOrDefault(x => x.Name == name); }
        }

        public void Add(PluginSetting setting)
        {
            _settings.Add(setting);
        }

        public void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(_file));
            // Overwrites the file with every setting in list order. Values become element text, so
            // a reload restores them in the same order.
            new XDocument(new XElement("PluginSettings",
                _settings.Select(s => new XElement("Setting",
                    new XAttribute("Name", s.Name),
                    new XAttribute("Type", s.Type.ToString()),
                    s.Select(v => new XElement("Value", v)))))).Save(_file);
        }
    }
}
