/*
 * Entry point: registers service details using the executing assembly, installs a SyncServerLogic,
 * and hands the command-line arguments to HandleMain.
 */
using System.Diagnostics;
using System.Reflection;
using App.Text;
using Net2SrvBase;

namespace App.Tiers
{
    class SyncServerProgram : BaseProgram<ImportSettings>
    {
        static void Main(string[] args)
        {
            m_logger.Debug(StringPool.GetString0());

            SetService(Assembly.GetExecutingAssembly(), StringPool.GetString1(), StringPool.GetString2());

            SetLogic(new SyncServerLogic());

            HandleMain(args);
        }
    }
}
