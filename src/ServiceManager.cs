using System.Collections.Generic;
using System.Linq;
using EngineRoom.Services;

namespace EngineRoom.Plugins.Engineering
{
    /// <summary>
    /// Holds the loaded services, so that any part of the program can find one by its type.
    /// </summary>
    public static class ServiceManager
    {
        #region Data Members
        static List<AbstractService> m_services = new List<AbstractService>();
        #endregion // Data Members

        #region API
        public static bool LoadService(AbstractService service)
        {
            // Added first, so the service can already be found while it loads.
            m_services.Add(service);
            return service.OnServiceLoad();
        }

        public static bool UnloadService(AbstractService service)
        {
            bool ok = service.OnServiceUnload();
            m_services.Remove(service);
            return ok;
        }

        public static T GetService<T>() where T : AbstractService
        {
            // Null when none is loaded; callers such as SettingSheet rely on that.
            return m_services.OfType<T>().FirstOrDefault();
        }
        #endregion // API
    }
}
