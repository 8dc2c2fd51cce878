using System;
using System.Reflection;
using System.ServiceProcess;
using Cal2NetCfg;
using log4net;

// log4net reads its settings from the log4net section of the exe's config file.
[assembly: log4net.Config.XmlConfigurator]

namespace Net2SrvBase
{
    /// <summary>
    /// Entry point base of a Net2 service: keeps the service's identity and runs its logic as a
    /// Windows service, starting the logic on service start and stopping it on service stop.
    /// </summary>
    public abstract class BaseProgram<TSettings> where TSettings : SyncSettings, new()
    {
        protected static readonly ILog m_logger = LogManager.GetLogger(typeof(BaseProgram<>));

        private static Assembly m_assembly;
        private static string m_serviceName;
        private static string m_description;
        private static BaseLogic<TSettings> m_logic;

        protected static void SetService(Assembly assembly, string name, string description)
        {
            m_assembly = assembly;
            m_serviceName = name;
            m_description = description;
        }

        protected static void SetLogic(BaseLogic<TSettings> logic) { m_logic = logic; }

        protected static void HandleMain(string[] args)
        {
            ServiceBase.Run(new Service());
        }

        private class Service : ServiceBase
        {
            public Service() { ServiceName = m_serviceName; }

            protected override void OnStart(string[] args)
            {
                m_logger.InfoFormat("{0} ({1}) {2}", m_serviceName, m_description, m_assembly.GetName().Version);
                try { m_logic.Start(); }
                catch (Exception ex) { m_logger.Error(ex.Message); throw; }
            }

            protected override void OnStop() { m_logic.Stop(); }
        }
    }
}
