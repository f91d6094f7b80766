namespace EngineRoom.Settings.Example
{
    /// <summary>
    /// The display preferences, kept under the Display.* keys of the SettingService.
    /// </summary>
    public class DisplaySheet : SettingSheet
    {
        #region Constructors
        public DisplaySheet()
        {
            AddSetting("Theme", "Display.Theme", "Light");
        }
        #endregion // Constructors

        #region Public Properties
        public string Theme
        {
            get { return Get("Display.Theme"); }
            set { Set("Display.Theme", value); }
        }
        #endregion // Public Properties
    }
}
