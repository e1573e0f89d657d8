/*
 * Is the entry point. It configures logging and visual styles, reads the stored user and sends its
 * key, the app version and the device id to the licence service. It waits for the answer before
 * any window exists. Any exception stops the program there. Otherwise the answer is handed to
 * UploaderForm, which runs the message loop.
 */
using BusinessEntity;
using DeviceManagerUtility;
using LocalDbBusinessLayer;
using log4net;
using System;
using System.Reflection;
using System.Windows.Forms;
using TorbeZaWebClient;
using Utility;

namespace JaldeTix
{
    internal static class Program
    {
        private static readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Asks the licence server for the stored user's access and opens the main window only when
        /// it grants it; a refusal is shown to the user and ends the program.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            // Configures log4net from the application's config before anything logs.
            log4net.Config.XmlConfigurator.Configure();
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            UserAuthorizationResult userAuthorizationResult;
            try
            {
                var userInfo = new UserInfoBl().GetUserInfo();
                var userCriteria = new UserCriteria
                {
                    UserKey = userInfo?.UserKey ?? Guid.Empty,
                    AppVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString(),
                    ClientId = new DeviceManager().GetDeviceId()
                };
                // Blocks the startup thread until the call ends. GetResult rethrows the call's own
                // exception, not an AggregateException.
                userAuthorizationResult = new FacadeClient().GetUserAuthorizationDetails(userCriteria).GetAwaiter().GetResult();
            }
            catch (Exception exception)
            {
                _logger.Error("Licence check failed. Exception: " + exception.GetExceptionDetail());
                MessageBox.Show(exception.Message, "Licence", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Returning here ends the program without opening a window.
                return;
            }
            Application.Run(new UploaderForm(userAuthorizationResult));
        }
    }
}
