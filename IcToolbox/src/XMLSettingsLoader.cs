namespace IcToolbox
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml;

    public class XMLSettingsLoader
    {
        static readonly string xmns = "urn:settings-schema";
        public List<KeyValuePair<string, string>> XmlSettings;
        private readonly XmlDocument xmlDocument;
        private readonly XmlNamespaceManager xmlNamespaceManager;
        private readonly string filename;

        public XMLSettingsLoader(string filename)
        {
            this.filename = filename;
            xmlDocument = new XmlDocument();
            xmlDocument.Load(filename);

            var root = xmlDocument.DocumentElement;
            xmlNamespaceManager = new XmlNamespaceManager(xmlDocument.NameTable);
            xmlNamespaceManager.AddNamespace("s", xmns);
            XmlSettings = new List<KeyValuePair<string, string>>();
            // Every setting element of the root becomes a setting, keyed by its "name" attribute,
            // the one Edit looks up, paired with its inner text; comments and text between them are
            // skipped. A setting with no name attribute throws here, and a file without a settings
            // root in the schema namespace makes the loop fail.
            foreach (XmlNode node in xmlDocument.SelectSingleNode("/s:settings", xmlNamespaceManager).SelectNodes("s:setting", xmlNamespaceManager))
            {
                XmlSettings.Add(new KeyValuePair<string, string>(
                    node.Attributes["name"].Value, node.InnerText));
            }
        }


        /// <summary>
        /// Linear scan over the loaded pairs; the first pair with an exactly equal, case-sensitive
        /// key wins. Returns null when the key is absent.
        /// </summary>
        public string Fetch(string setting)
        {
            string toRet = null;
            foreach (var sg in XmlSettings)
            {
                if (sg.Key == setting)
                {
                    toRet = sg.Value;
                    break;
                }
            }
            if(toRet == null) {
                Console.WriteLine($"Setting: {setting} not found");
            }
            return toRet;
        }

        /// <summary>
        /// This only writes a message and returns; callers go on regardless.
        /// </summary>
        void Check() {
            if (xmlDocument == null || xmlNamespaceManager == null)
            {
                Console.WriteLine("Unable to edit: No document or namespace loaded.");
                return;
            }
        }

        public void Add(string name, string value)
        {
            Check();
            KeyValuePair<string, string> newSetting = new KeyValuePair<string, string>(name, value);
            // Save keeps XmlSettings in step: an existing key is replaced, a new one appended.
            Save(newSetting);
        }

        public void Edit(string setting, string value)
        {
            Check();
            try
            {
                XmlNode node = null;
                // Lookup here matches the attribute called "name", as the constructor keys by.
                foreach (XmlNode candidate in xmlDocument.SelectNodes("/s:settings/s:setting", xmlNamespaceManager))
                {
                    if (candidate.Attributes?["name"]?.Value == setting)
                    {
                        node = candidate;
                        break;
                    }
                }
                if (node == null)
                {
                    Console.WriteLine("Setting of name:" + setting + "was not found.");
                    return;
                }
                Console.WriteLine("editing: " + node.InnerText);
                node.InnerText = value;
                xmlDocument.Save(filename);
                Console.WriteLine(xmlDocument.InnerXml);
            }
            catch (Exception e)
            {
                // The error is printed and passed on, so the caller does not take a failed write
                // for success.
                Console.WriteLine(e.Message);
                throw;
            }
        }

        public void Save(string name, string value)
        {
            Check();
            KeyValuePair<string, string> toSave = new KeyValuePair<string, string>(name, value);
            Save(toSave);
        }

        /// <summary>
        /// Adds or updates one setting and writes the whole document back to the same file on every
        /// call.
        /// </summary>
        void Save(KeyValuePair<string, string> setting)
        {
            Dictionary<string, string> maybeExists = new Dictionary<string, string>();
            foreach (var sg in XmlSettings)
            {
                if (sg.Key == setting.Key)
                {
                    maybeExists.Add(setting.Key, setting.Value);
                    break;
                }
            }
            if (maybeExists != null && maybeExists.Count > 0)
            {
                // Once the file is written, the in-memory pair is replaced too, so Fetch returns
                // the new value.
                Edit(maybeExists.ElementAt(0).Key, maybeExists.ElementAt(0).Value);
                XmlSettings[XmlSettings.FindIndex(sg => sg.Key == setting.Key)] = setting;
                return;
            }
            // The element is created in the schema namespace so that the "/s:settings/s:setting"
            // lookup in Edit finds it later.
            XmlNode newSetting = xmlDocument.CreateNode(XmlNodeType.Element, "setting", xmns);
            XmlAttribute nameAttribute = xmlDocument.CreateAttribute("name");
            nameAttribute.Value = setting.Key;
            newSetting.Attributes.Append(nameAttribute);
            newSetting.InnerText = setting.Value;
            xmlDocument.SelectSingleNode("/s:settings", xmlNamespaceManager).AppendChild(newSetting);
            xmlDocument.Save(filename);
            XmlSettings.Add(setting);
            Console.WriteLine(xmlDocument.InnerXml);
        }
    }
}
