/*
 * Round-trips text and dates through the security helper. It also runs Mono's installutil in
 * uninstall mode on the set-up assembly and checks that the local store and log folders are gone
 * from a temporary application data folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using EasyAccountSetUpHelper;
using JaldeTix.Security;
using Xunit;

namespace Tests.Library
{
    public class SecurityAndInstallerTests
    {
        [Fact]
        public void EncryptedTextAndDatesComeBack()
        {
            var security = new SecurityHelper();
            var cipher = security.Encrypt("ledger & key");
            Assert.NotEqual("ledger & key", cipher);
            Assert.Equal("ledger & key", security.Decrypt(cipher));
            Assert.Equal("31-Mar-2027", security.DecryptDate(security.EncryptDate("31-Mar-2027", "user"), "user"));
            // Date encryption must not give the same text as plain encryption of the same string,
            // so the two forms stay apart; EncryptDate is called here without the user argument.
            Assert.NotEqual(security.Encrypt("31-Mar-2027"), security.EncryptDate("31-Mar-2027"));
        }

        [Fact]
        public void UninstallRemovesLocalDbAndLogFolders()
        {
            var home = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            var app = Path.Combine(home, "PririRaApp");
            Directory.CreateDirectory(Path.Combine(app, "LocalDb"));
            Directory.CreateDirectory(Path.Combine(app, "logs"));
            File.WriteAllText(Path.Combine(app, "LocalDb", "settings.db"), "x");
            var start = new ProcessStartInfo("mono", $"/usr/lib/mono/4.5/installutil.exe /u \"{typeof(RegistryUnInstaller).Assembly.Location}\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                WorkingDirectory = home
            };
            // Mono takes the application data folder from XDG_CONFIG_HOME, so the uninstaller
            // works on the temporary home and not the real one.
            start.EnvironmentVariables["XDG_CONFIG_HOME"] = home;
            using (var process = Process.Start(start))
            {
                // Output is drained before waiting, so a full pipe cannot block the child before
                // it exits.
                process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                Assert.Equal(0, process.ExitCode);
            }
            Assert.False(Directory.Exists(Path.Combine(app, "LocalDb")));
            Assert.False(Directory.Exists(Path.Combine(app, "logs")));
        }
    }
}
