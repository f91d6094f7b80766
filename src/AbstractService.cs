namespace EngineRoom.Services
{
    /// <summary>
    /// Base for services that ServiceManager loads and unloads; overrides call base and pass its
    /// result on.
    /// </summary>
    public abstract class AbstractService
    {
        #region Initialisation and Shutdown
        public virtual bool OnServiceLoad()
        {
            return true;
        }

        public virtual bool OnServiceUnload()
        {
            return true;
        }
        #endregion // Initialisation and Shutdown
    }
}
