using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BusinessEntity;
using BusinessEntity.Interface;
using JaldeTix;
using JaldeTix.AppSettings;
using LocalDbBusinessLayer;
using Xunit;

namespace Tests.Start
{
    /// <summary>
    /// The screens around the main window. The local stores go to a fresh XDG_CONFIG_HOME; the
    /// account details come from the licence stand-in, which refuses every request.
    /// </summary>
    [Collection("LocalDb")]
    public partial class StartScreensTests : IDisposable
    {
        private readonly string _root = Path.Combine(Path.GetTempPath(), "start-" + Guid.NewGuid().ToString("N"));
        private readonly string _previous = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");

        public StartScreensTests()
        {
            Directory.CreateDirectory(_root);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _root);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _previous);
            Directory.Delete(_root, true);
        }

        internal static List<string> Dismissing(Action action) => ScreenJob.Dismissing(action);

        internal static T Find<T>(Form form, string name) where T : Control => (T)form.Controls.Find(name, true).Single();

        [Fact]
        public void SettingsScreen_SavesThePortAndKeepsTheOtherSettings()
        {
            new AppSettingsBl().AddAppSettings(new List<IPririRaAppSettings> { new PririRaAppSettings("Odbc_Port", "9001"), new PririRaAppSettings("Theme", "Dark") }, "tester");
            using (var form = new AppSettingsForm())
            {
                form.Show();
                var box = Find<TextBox>(form, "textBoxTallyOdbcPortNumber");
                Assert.Equal("9001", box.Text);
                box.Text = "9123";
                Assert.Equal(new[] { "AppSettings are saved successfully." }, Dismissing(() => Find<Button>(form, "btnSave").PerformClick()));
            }
            var settings = new AppSettingsBl().GetAppSettings();
            Assert.Equal(new[] { "Odbc_Port=9123", "Theme=Dark" }, settings.Select(s => s.AppSettingsName + "=" + s.AppSettingsValue).OrderBy(s => s));
            using (var form = new AppSettingsForm())
            {
                form.Show();
                Assert.Equal("9123", Find<TextBox>(form, "textBoxTallyOdbcPortNumber").Text);
            }
        }

        [Fact]
        public void AccountDetails_ShowsTheServersRefusalAndCloses()
        {
            var form = new AccountDetailsForm(Guid.NewGuid());
            Assert.Equal(new[] { "Not able to get user information." }, Dismissing(() => form.Show()));
            Assert.True(form.IsDisposed);
        }
    }
}
