namespace EngineRoom.Settings.Tests
{
    /// <summary>
    /// A small preference group whose property names differ from its keys, so a notice raised
    /// under the key rather than the property shows.
    /// </summary>
    public class TestSheet : SettingSheet
    {
        #region Constructors
        public TestSheet()
        {
            AddSetting("Loaded", "Sheet.Loaded", "default");
            AddSetting("Fresh", "Sheet.Fresh", "default");
        }
        #endregion // Constructors

        #region Public Properties
        public string Loaded
        {
            get { return Get("Sheet.Loaded"); }
        }

        public string Fresh
        {
            get { return Get("Sheet.Fresh"); }
            set { Set("Sheet.Fresh", value); }
        }
        #endregion // Public Properties
    }
}
