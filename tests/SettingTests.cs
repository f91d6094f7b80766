/*
 * Exercises SettingService and SettingSheet against a real settings.xml in a throwaway folder.
 * xUnit builds a new SettingTests for each test, so the constructor and Dispose bracket every
 * test. Services are loaded through Load, which records them so Dispose can unload any a test
 * leaves loaded before the folder is restored and deleted.
 */
using System;
using System.Collections.Generic;
using System.IO;
using EngineRoom.Plugins.Engineering;
using Xunit;

namespace EngineRoom.Settings.Tests
{
    /// <summary>
    /// ServiceManager is static and settings.xml is read from the current folder, so every test
    /// lives in this one class, runs in a fresh folder and unloads what it loads.
    /// </summary>
    public class SettingTests : IDisposable
    {
        #region Data Members
        /// <summary>
        /// Field initialisers run before the constructor, so this captures the folder before it is
        /// changed.
        /// </summary>
        string m_oldDirectory = Environment.CurrentDirectory;
        string m_directory = Directory.CreateTempSubdirectory().FullName;
        /// <summary>
        /// Holds services still loaded; a test that unloads one itself must remove it here so
        /// Dispose does not unload it twice.
        /// </summary>
        List<SettingService> m_loaded = new List<SettingService>();
        #endregion // Data Members

        #region Constructors
        public SettingTests()
        {
            Environment.CurrentDirectory = m_directory;
        }
        #endregion // Constructors

        #region Initialisation and Shutdown
        public void Dispose()
        {
            foreach (var service in m_loaded)
                ServiceManager.UnloadService(service);
            // Unloading can write settings.xml, so it happens before the folder is left and
            // deleted recursively.
            Environment.CurrentDirectory = m_oldDirectory;
            Directory.Delete(m_directory, true);
        }

        SettingService Load()
        {
            var service = new SettingService();
            Assert.True(ServiceManager.LoadService(service));
            m_loaded.Add(service);
            return service;
        }
        #endregion // Initialisation and Shutdown

        #region Service
        [Fact]
        public void SettingsSavedOnUnloadComeBackOnLoad()
        {
            var first = Load();
            first.Set("a", "1");
            first.Set("b", "2");
            first.Set("c", "3");
            // Setting null is expected to drop the key, so it does not come back after reloading.
            first.Set("c", null);
            Assert.True(ServiceManager.UnloadService(first));
            m_loaded.Remove(first);

            var second = Load();
            Assert.Equal("1", second.Get("a"));
            Assert.Equal("2", second.Get("b"));
            Assert.Null(second.Get("c"));
        }

        [Theory]
        [InlineData(null)]
        [InlineData("<EngineRoom.Settings><Set key=")]
        public void MissingOrMalformedFileLoadsEmpty(string content)
        {
            // The null case leaves no file at all; the other writes truncated XML. Both must load
            // with no settings.
            if (content != null)
                File.WriteAllText("settings.xml", content);

            Assert.Empty(Load().Settings);
        }

        [Fact]
        public void SetRaisesKeyThenSettingsOnlyOnChange()
        {
            var service = Load();
            var raised = new List<string>();
            service.PropertyChanged += (sender, e) => raised.Add(e.PropertyName);

            service.Set("a", "1");
            service.Set("a", "1");
            // The repeated identical Set raises nothing; the first raises the key, then
            // "Settings".
            Assert.Equal(new[] { "a", "Settings" }, raised);

            var copy = service.Settings;
            service.Set("a", "2");
            // The earlier Settings value must be a snapshot that later changes do not alter.
            Assert.Equal("1", Assert.Single(copy).Value);
        }
        #endregion // Service

        #region Sheet
        [Fact]
        public void SheetKeepsLoadedValuesAndRaisesItsOwnProperties()
        {
            File.WriteAllText("settings.xml",
                "<EngineRoom.Settings><Set key=\"Sheet.Loaded\" value=\"saved\" /></EngineRoom.Settings>");
            var service = Load();
            var sheet = new TestSheet();
            Assert.Equal("saved", sheet.Loaded);
            // Fresh is absent from the file, so its default applies, while Loaded keeps the saved
            // value over its default.
            Assert.Equal("default", sheet.Fresh);

            var raised = new List<string>();
            sheet.PropertyChanged += (sender, e) => raised.Add(e.PropertyName);
            sheet.Fresh = "changed";
            service.Set("Other", "x");
            // The sheet must raise under its property name, not the key, and ignore keys it does
            // not hold.
            Assert.Equal(new[] { "Fresh" }, raised);
            Assert.Equal("changed", service.Get("Sheet.Fresh"));
        }

        [Fact]
        public void SheetWithoutServiceIsInert()
        {
            var sheet = new TestSheet();
            sheet.Fresh = "changed";
            // With no service loaded the setter has no effect and the getter returns null rather
            // than the default.
            Assert.Null(sheet.Fresh);
        }
        #endregion // Sheet
    }
}
