using System;
using EngineRoom.Plugins.Engineering;

namespace EngineRoom.Settings.Example
{
    /// <summary>
    /// Shows the theme kept in settings.xml of the current folder, and sets it to the first
    /// argument when one is given.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            SettingService service = new SettingService();
            ServiceManager.LoadService(service);

            DisplaySheet sheet = new DisplaySheet();
            sheet.PropertyChanged += (sender, e) => Console.WriteLine("Changed: " + e.PropertyName);

            Console.WriteLine("Theme: " + sheet.Theme);
            if (args.Length > 0)
                sheet.Theme = args[0];

            foreach (var setting in service.Settings)
                Console.WriteLine(setting.Key + " = " + setting.Value);

            // Unloading writes settings.xml.
            ServiceManager.UnloadService(service);
        }
    }
}
