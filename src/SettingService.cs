/*
 * Keeps string settings in a key/value dictionary that is read from settings.xml when the service
 * loads and written back when it unloads. Writes go through Set, which stores a value and raises
 * PropertyChanged only when the value really changes. Loading uses the same Set path, so the
 * file's contents fill the dictionary exactly as callers' writes would. Readers get single values
 * from Get or a snapshot of every pair from Settings.
 */
using System;
using System.Xml.Linq;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using EngineRoom.Services;
using EngineRoom.Plugins.Engineering;

namespace EngineRoom.Settings
{
    public class SettingService : AbstractService, INotifyPropertyChanged
    {
        /// <summary>
        /// A relative name, so the file is read and written in the process's current working
        /// directory.
        /// </summary>
        static string m_settingsFilename = "settings.xml";

        #region Data Members
        Dictionary<string, string> m_settings = new Dictionary<string, string>();
        #endregion // Data Members

        #region Constructors
        public SettingService()
        {
        }
        #endregion // Constructors

        #region Initialisation and Shutdown
        public override bool OnServiceLoad()
        {
            // The file is loaded whatever the base result is, and that result alone is returned.
            bool ok = base.OnServiceLoad();

            LoadSettings(m_settingsFilename);

            return ok;
        }

        public override bool OnServiceUnload()
        {
            // Saving runs before the base unload, while the dictionary is still populated.
            SaveSettings(m_settingsFilename);

            return base.OnServiceUnload();
        }
        #endregion // Initialisation and Shutdown

        #region Settings File
        private void LoadSettings(string filename)
        {
            XElement xmlSettings = null;
            try
            {
                // A missing or malformed file is logged and skipped, leaving the service with no
                // settings and no change events.
                xmlSettings = XElement.Load(filename);
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex);
                return;
            }

            // The root element's name is not checked; only its direct Set children are read, and
            // an absent attribute casts to null.
            foreach (var xmlSetting in xmlSettings.Elements("Set"))
            {
                string key = (string)xmlSetting.Attribute("key");
                string value = (string)xmlSetting.Attribute("value");
                this.Set(key, value);
            }
        }

        private void SaveSettings(string filename)
        {
            XElement xmlSettings = new XElement("EngineRoom.Settings");
            foreach (var keyValuePair in m_settings)
            {
                XElement xmlSetting = new XElement("Set");
                xmlSetting.Add(new XAttribute("key", keyValuePair.Key));
                // A null value writes no attribute, which loads back as an absent key.
                xmlSetting.SetAttributeValue("value", keyValuePair.Value);
                xmlSettings.Add(xmlSetting);
            }

            xmlSettings.Save(filename);
        }
        #endregion // Settings File

        #region Get And Set
        public void Set(string key, string value)
        {
            string oldValue = null;
            // TryGetValue leaves oldValue null for a missing key, so writing null to an absent key
            // stores nothing and raises no event.
            m_settings.TryGetValue(key, out oldValue);
            // String inequality compares contents, so writing "5" over "5" raises no event.
            if (oldValue != value)
            {
                m_settings[key] = value;
                RaiseSettingChanged(key);
            }    
        }

        public string Get(string key)
        {
            string value = null;
            m_settings.TryGetValue(key, out value);
            return value;
        }
        #endregion // Get And Set

        #region Private Methods
        private void RaiseSettingChanged(string setting)
        {
            if (PropertyChanged != null)
            {
                // Listeners get the key itself as the property name, then "Settings" so anything
                // bound to the Settings snapshot refreshes.
                PropertyChanged(this, new PropertyChangedEventArgs(setting));
                PropertyChanged(this, new PropertyChangedEventArgs("Settings"));
            }
        }
        #endregion // Private Methods

        #region Public Properties
        public IEnumerable<KeyValuePair<string, string>> Settings
        {
            get 
            {
                // A copy is returned, so callers can't change the store and later Set calls don't
                // disturb their enumeration.
                return new Dictionary<string, string>(m_settings);    
            } 
        }
        #endregion // Public Properties

        #region INotifyPropertyChanged Members
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion
    }
}
