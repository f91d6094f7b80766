/*
 * Base for sheets that expose individual SettingService keys under their own property names. A
 * subclass registers each property with AddSetting, which seeds a default, subscribes once to the
 * service and maps the key to the property. Change events from the service are then re-raised
 * under the mapped property name, and Get and Set forward to the service, doing nothing when it is
 * unavailable.
 */
using System.Collections.Generic;
using System.ComponentModel;
using EngineRoom.Plugins.Engineering;

namespace EngineRoom.Settings
{
    public class SettingSheet : INotifyPropertyChanged
    {
        #region Private Data Members
        /// <summary>
        /// Maps each service key to the sheet property name raised when that key changes.
        /// </summary>
        Dictionary<string,string> m_registeredSettings = new Dictionary<string,string>();
        /// <summary>
        /// Ensures the handler is attached once, so each change is reported once per sheet.
        /// </summary>
        bool m_attachedEvents = false;
        #endregion // Private Data Members

        #region Constructors
        public SettingSheet()
        {
        }
        #endregion // Constructors

        #region API
        protected void AddSetting(string property, string key, string defaultValue)
        {
            SettingService ss = ServiceManager.GetService<SettingService>();

            // Without the service the property is never registered, so it gets no change
            // notifications.
            if (ss == null)
                return;

            // If key setting does not exists, add it
            if (ss.Get(key) == null)
                ss.Set(key, defaultValue);

            // attach to the service change for this setting
            if (!m_attachedEvents)
            {
                // Attached after the default is seeded, so seeding a default doesn't raise the
                // sheet's event.
                ss.PropertyChanged += new PropertyChangedEventHandler(SettingChanged);
                m_attachedEvents = true;
            }

            // Dictionary.Add throws if the same key is registered twice on one sheet.
            m_registeredSettings.Add(key, property);
        }

        void SettingChanged(object sender, PropertyChangedEventArgs e)
        {
            string settingProperty = null;
            // Events for unregistered keys, including the service's extra "Settings" event, are
            // ignored.
            if (m_registeredSettings.TryGetValue(e.PropertyName, out settingProperty))
            {
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs(settingProperty));
            }
        }

        protected string Get(string key)
        {
            // The service is looked up on each call rather than cached.
            SettingService ss = ServiceManager.GetService<SettingService>();

            if (ss == null)
                return null;

            return ss.Get(key);
        }

        protected void Set(string key, string value)
        {
            SettingService ss = ServiceManager.GetService<SettingService>();

            if (ss == null)
                return;

            ss.Set(key, value);
        }
        #endregion // API

        #region INotifyPropertyChanged Members
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion
    }
}
