/*
 * Removes the LocalDb and logs folders under PririRaApp in the ApplicationData folder of the
 * account running the setup, both when the package is installed and when it is uninstalled.
 * Install and Uninstall each run the base step first, then build both paths, delete each folder
 * with its contents if it exists, and log progress. Any exception is logged with its message and
 * rethrown.
 */
using System.Collections;
using System.ComponentModel;
using System.Configuration.Install;
using System.IO;

namespace EasyAccountSetUpHelper
{
    [RunInstaller(true)]
    public class RegistryUnInstaller : Installer
    {
        private IContainer components = null;

        /// <summary>
        /// Messages go to this context created here, not to the Context the setup host supplies.
        /// </summary>
        private InstallContext installContext = new InstallContext();

        public RegistryUnInstaller()
        {
            InitializeComponent();
        }

        public override void Install(IDictionary stateSaver)
        {
            try
            {
                // The base step runs first; if it throws, no folder is deleted and control goes to
                // the catch.
                base.Install(stateSaver);
                installContext.LogMessage($"Start installing an application.");
                var appData = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
                var folderLocalDb = Path.Combine(appData, "PririRaApp", "LocalDb");
                var folderLogs = Path.Combine(appData, "PririRaApp", "logs");

                if(Directory.Exists(folderLocalDb))
                {
                    // Recursive delete removes all files and subfolders. The Exists check keeps a
                    // missing folder from raising an exception.
                    Directory.Delete(folderLocalDb, true);
                }

                if (Directory.Exists(folderLogs))
                {
                    Directory.Delete(folderLogs, true);
                }

                installContext.LogMessage($"Succssfully delete the folders.");
            }
            catch (System.Exception ex)
            {

                installContext.LogMessage($"There was some exception while install the application. Exceptin: {ex.Message}.");
                // Rethrowing keeps the original stack trace, so the host sees the step as failed.
                throw;
            }
        }

        public override void Uninstall(IDictionary savedState)
        {
            try
            {
                base.Uninstall(savedState);
                installContext.LogMessage($"Start uninstalling an application.");
                var appData = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
                var folderLocalDb = Path.Combine(appData, "PririRaApp", "LocalDb");
                var folderLogs = Path.Combine(appData, "PririRaApp", "logs");

                if (Directory.Exists(folderLocalDb))
                {
                    Directory.Delete(folderLocalDb, true);
                }

                if (Directory.Exists(folderLogs))
                {
                    Directory.Delete(folderLogs, true);
                }

                installContext.LogMessage($"Succssfully delete the folders.");
            }
            catch (System.Exception ex)
            {

                installContext.LogMessage($"There was some exception while uninstall the application. Exceptin: {ex.Message}.");
                throw;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Child components are disposed only on an explicit Dispose, not during finalization.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
        }
    }
}
