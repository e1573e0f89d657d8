using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DataLayer;

using static Tests.Screen;
namespace Tests
{
    /// <summary>
    /// A fresh application data folder (XDG_CONFIG_HOME under Mono) holding the program's shipped data as the
    /// start puts it there, and the Tally stand-in's port. Classes deriving from it belong in the "LocalDb" collection.
    /// </summary>
    public abstract class AppData : IDisposable
    {
        public readonly string Root = Path.Combine(Path.GetTempPath(), "app-" + Guid.NewGuid().ToString("N"));
        /// <summary>Unique per run, for names and voucher numbers: the stand-ins' data outlives the tests.</summary>
        public readonly string Number = Guid.NewGuid().ToString("N").Substring(0, 6).ToUpperInvariant();
        private readonly string _previous = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");

        protected AppData()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Root);
            foreach (var folder in new[] { "Input", "Output" }) Directory.CreateDirectory(Path.Combine(Root, "PririRaApp", folder));
            var data = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data");
            foreach (var file in Directory.GetFiles(data, "*", SearchOption.AllDirectories))
            {
                var copy = Path.Combine(Root, "PririRaApp", "Data", file.Substring(data.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(copy));
                File.Copy(file, copy);
            }
            BaseDL.PortNumber = "9000";
            BaseDL.Platform = "64";
        }

        public virtual void Dispose()
        {
            WithDialogsAnswered(() => Application.OpenForms.Cast<Form>().ToList().ForEach(f => f.Dispose()));
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _previous);
            Directory.Delete(Root, true);
        }
    }
}
