using log4net;

namespace Net2SrvBase
{
    /// <summary>
    /// Sends notifications through its own logger, which the config routes to its own appender.
    /// </summary>
    public static class Notifier
    {
        private static readonly ILog m_logger = LogManager.GetLogger(typeof(Notifier));

        public static void Send(string message) { m_logger.Error(message); }
    }
}
