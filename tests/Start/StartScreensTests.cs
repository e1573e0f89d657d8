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

using static Tests.Screen;

namespace Tests.Start
{
    /// <summary>
    /// The screens around the main window. The local stores go to a fresh application data folder; the
    /// account details come from the licence stand-in, which refuses every request.
    /// </summary>
    [Collection("LocalDb")]
    public partial class StartScreensTests : AppData
    {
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
            // The details are awaited, so the refusal comes once the window has pumped its messages.
            Assert.Equal(new[] { "Not able to get user information." }, Dismissing(() =>
            {
                form.Show();
                for (var end = DateTime.Now.AddSeconds(30); !form.IsDisposed && DateTime.Now < end; ) Application.DoEvents();
            }));
            Assert.True(form.IsDisposed);
        }
    }
}
