/*
 * Wraps one shared Configuration.Properties store behind instance methods, so every Settings
 * object reads and writes the same static data. The store is created once in the static
 * constructor. When the static OnSave event fires for a save this class did not start, the store
 * is replaced with a fresh Properties(true); a save started here keeps the current store. All
 * getters and setters pass straight through to the store.
 */
using System;
using Dalnelio.WebFillerLite.Configuration;

namespace Dalnelio.WebFillerLite.UI
{
    public class Settings
    {
        private static Dalnelio.WebFillerLite.Configuration.Properties m_properties;
        /// <summary>
        /// Set by Save just before saving and cleared by the OnSave handler, marking the next
        /// OnSave as one this class caused.
        /// </summary>
        private static bool m_isThisSaving;

        static Settings()
        {
            m_isThisSaving = false;
            m_properties = new Dalnelio.WebFillerLite.Configuration.Properties(true);
            Dalnelio.WebFillerLite.Configuration.Properties.OnSave += new EventHandler(m_properties_OnSave);
        }

        private static void m_properties_OnSave(object sender, EventArgs e)
        {
            // Example: another component saves, the flag is false, so the store is replaced; Save
            // here sets the flag, so the handler keeps the store and clears the flag. The flag is
            // cleared only here, so it stays set until the next OnSave fires.
            if (!m_isThisSaving)
            {
                m_properties = new Dalnelio.WebFillerLite.Configuration.Properties(true);
                return;
            }
            m_isThisSaving = false;
        }

        public void Save()
        {
            m_isThisSaving = true;
            m_properties.Save();
        }

        public string SettingPath
        {
            get
            {
                // Returns an empty string instead of failing when there is no store.
                string path = string.Empty;
                if (m_properties != null)
                {
                    path = m_properties.SettingsPath;
                }
                return path;
            }
        }

        public object GetSetting(string key)
        {
            return m_properties.GetSetting(key);
        }

        public T GetSetting<T>(string key)
        {
            return m_properties.GetSetting<T>(key);
        }

        public T GetSetting<T>(Enum key)
        {
            return m_properties.GetSetting<T>(key);
        }

        public void SetSetting(Enum key, object val)
        {
            m_properties.SetSetting(key, val);
        }

        public void SetSetting(string key, object val)
        {
            m_properties.SetSetting(key, val);
        }

        /// <summary>
        /// The encrypt flag is handed to the store unchanged; these string overloads exist only to
        /// carry that flag.
        /// </summary>
        public void SetSetting(string key, string val, bool encrypt)
        {
            m_properties.SetSetting(key, val, encrypt);
        }

        public void SetSetting(Enum key, string val, bool encrypt)
        {
            m_properties.SetSetting(key, val, encrypt);
        }
    }
}
