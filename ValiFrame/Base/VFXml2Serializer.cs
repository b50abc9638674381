using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace TelbeRen.ValiFrame.Base
{
    /// <summary>
    /// The settings of the components: values under a key (such as a component's RegistryParentKey) and a name,
    /// kept in an XML file (&lt;Settings&gt;&lt;Value Key=".." Name=".."&gt;text&lt;/Value&gt;...). The file is read when a
    /// value is first asked for, and written by SaveSettingsFile.
    /// </summary>
    public class VFXml2Serializer
    {
        private Dictionary<string, string> m_Values;

        public static VFXml2Serializer Instance { get; } = new VFXml2Serializer();

        public string SettingsFile { get; set; } = Path.Combine(VFDirectories.Settings, "Settings.xml");

        private Dictionary<string, string> Values
        {
            get
            {
                if (m_Values == null)
                {
                    m_Values = new Dictionary<string, string>();
                    if (File.Exists(SettingsFile))
                        foreach (var value in XDocument.Load(SettingsFile).Root.Elements("Value"))
                            m_Values[Id((string)value.Attribute("Key"), (string)value.Attribute("Name"))] = value.Value;
                }
                return m_Values;
            }
        }

        private static string Id(string key, string name)
        {
            return key + "\n" + name;
        }

        public bool TryGetValue(string key, string name, out string text)
        {
            lock (this)
                return Values.TryGetValue(Id(key, name), out text);
        }

        public void SetValue(string key, string name, string text)
        {
            lock (this)
                Values[Id(key, name)] = text;
        }

        public void SaveSettingsFile()
        {
            lock (this)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(SettingsFile));
                new XDocument(new XElement("Settings", Values.Select(pair => new XElement("Value",
                    new XAttribute("Key", pair.Key.Split('\n')[0]), new XAttribute("Name", pair.Key.Split('\n')[1]), pair.Value)))).Save(SettingsFile);
            }
        }
    }
}
