using Cal2NetCfg;
using Net2Base.Net2Proxy;

namespace Net2SrvBase
{
    /// <summary>
    /// Base of a service's work: the start creates the settings, the Net2 connection and the
    /// scheduler, then runs CustomStart; an exception from CustomStart fails the start.
    /// </summary>
    public abstract class BaseLogic<TSettings> where TSettings : SyncSettings, new()
    {
        protected TSettings m_settings;
        protected UserDataService m_net2XS;
        protected Scheduler m_scheduler;

        public void Start()
        {
            m_settings = new TSettings();
            m_net2XS = new UserDataService();
            m_scheduler = new Scheduler();
            CustomStart();
        }

        public void Stop() { CustomStop(); }

        protected abstract void CustomStart();

        protected abstract void CustomStop();
    }
}
