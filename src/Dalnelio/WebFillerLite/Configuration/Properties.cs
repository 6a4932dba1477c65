/*
 * Holds every setting as a string in m_values, while m_encrypted marks which of those strings are
 * Base64 of data protected for the current Windows user. The constructor can read the XML file;
 * the setters change only memory, and Save rewrites the whole file from memory and then raises the
 * static OnSave. Decryption happens only on read, so an encrypted value stays encrypted both in
 * memory and on disk.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;

namespace Dalnelio.WebFillerLite.Configuration
{
    /// <summary>
    /// Key/value settings kept in one XML file per user. Encrypted entries are stored protected for
    /// the current user and read back as plain text. An Enum key stands for its name.
    /// </summary>
    public class Properties
    {
        /// <summary>
        /// Values as stored: plain text, or Base64 cipher text when the key is also in m_encrypted.
        /// </summary>
        private readonly Dictionary<string, string> m_values = new Dictionary<string, string>();
        private readonly HashSet<string> m_encrypted = new HashSet<string>();

        /// <summary>
        /// Raised after any instance has saved; the sender is that instance.
        /// </summary>
        public static event EventHandler OnSave;

        public Properties(bool load)
        {
            // With load false or no file, the instance starts empty, and a later Save overwrites
            // any existing file with only what was set.
            if (load && File.Exists(SettingsPath))
            {
                foreach (XElement setting in XDocument.Load(SettingsPath).Root.Elements("Setting"))
                {
                    string key = (string)setting.Attribute("Key");
                    m_values[key] = (string)setting.Attribute("Value");
                    // A missing Encrypted attribute casts to null and counts as plain text.
                    if ((bool?)setting.Attribute("Encrypted") == true)
                    {
                        m_encrypted.Add(key);
                    }
                }
            }
        }

        public string SettingsPath
        {
            get
            {
                string folder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                return Path.Combine(folder, "Dalnelio", "WebFillerLite", "Settings.xml");
            }
        }

        /// <summary>
        /// Returns the stored value, or null when the key is absent.
        /// </summary>
        public object GetSetting(string key)
        {
            string value;
            // An absent key leaves value null and returns it; a present key that is not encrypted
            // returns its string as stored.
            if (!m_values.TryGetValue(key, out value) || !m_encrypted.Contains(key))
            {
                return value;
            }
            byte[] data = ProtectedData.Unprotect(Convert.FromBase64String(value), null, DataProtectionScope.CurrentUser);
            return Encoding.UTF8.GetString(data);
        }

        /// <summary>
        /// Returns the stored value converted to T (enums by name), or default(T) when absent.
        /// </summary>
        public T GetSetting<T>(string key)
        {
            string value = (string)GetSetting(key);
            if (value == null)
            {
                return default(T);
            }
            if (typeof(T).IsEnum)
            {
                return (T)Enum.Parse(typeof(T), value);
            }
            // Conversion uses the invariant culture, so a stored "1.5" reads back as 1.5 whatever
            // the user's locale; text that cannot convert throws.
            return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
        }

        public T GetSetting<T>(Enum key)
        {
            return GetSetting<T>(key.ToString());
        }

        public void SetSetting(string key, object val)
        {
            m_values[key] = Convert.ToString(val, CultureInfo.InvariantCulture);
            // A plain set clears any encrypted flag, so the encrypting overload below has to set
            // the flag after calling this.
            m_encrypted.Remove(key);
        }

        public void SetSetting(Enum key, object val)
        {
            SetSetting(key.ToString(), val);
        }

        public void SetSetting(string key, string val, bool encrypt)
        {
            SetSetting(key, val);
            if (encrypt)
            {
                // Encrypts the text just stored by the plain setter, so a null val is stored as
                // empty text and encrypted as such.
                byte[] data = ProtectedData.Protect(Encoding.UTF8.GetBytes(m_values[key]), null, DataProtectionScope.CurrentUser);
                m_values[key] = Convert.ToBase64String(data);
                m_encrypted.Add(key);
            }
        }

        public void SetSetting(Enum key, string val, bool encrypt)
        {
            SetSetting(key.ToString(), val, encrypt);
        }

        public void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(SettingsPath));
            // Only an encrypted key gets the Encrypted attribute; the null given for the others
            // adds nothing, which the constructor reads back as plain text.
            new XElement("Settings", m_values.Select(pair => new XElement("Setting",
                new XAttribute("Key", pair.Key),
                new XAttribute("Value", pair.Value),
                m_encrypted.Contains(pair.Key) ? new XAttribute("Encrypted", true) : null))).Save(SettingsPath);
            if (OnSave != null)
            {
                OnSave(this, EventArgs.Empty);
            }
        }
    }
}
