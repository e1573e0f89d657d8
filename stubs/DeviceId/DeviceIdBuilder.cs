// Stands in for DeviceId's DeviceIdBuilder: collects the machine's identifying values and hashes them into one id.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace DeviceId
{
    public class DeviceIdBuilder
    {
        private readonly List<string> _components = new List<string>();

        public DeviceIdBuilder AddMachineName() => Add(Environment.MachineName);

        public DeviceIdBuilder AddProcessorId() =>
            Add(ReadFirst("/proc/cpuinfo", line => line.StartsWith("model name") || line.StartsWith("Processor")));

        public DeviceIdBuilder AddMotherboardSerialNumber() =>
            Add(ReadFirst("/sys/class/dmi/id/board_serial", line => true) ?? ReadFirst("/etc/machine-id", line => true));

        public DeviceIdBuilder AddSystemDriveSerialNumber() =>
            Add(ReadFirst("/etc/machine-id", line => true) ?? Path.GetPathRoot(Environment.SystemDirectory));

        private DeviceIdBuilder Add(string value)
        {
            _components.Add(value ?? string.Empty);
            return this;
        }

        private static string ReadFirst(string path, Func<string, bool> match)
        {
            try
            {
                return File.Exists(path) ? File.ReadLines(path).FirstOrDefault(match)?.Trim() : null;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// This stub returns the SHA-256 of the dot-joined values as lowercase hex; the DeviceId
        /// library's default formatter encodes its hash in another form.
        /// </summary>
        public override string ToString()
        {
            using (var sha = SHA256.Create())
            {
                var hash = sha.ComputeHash(Encoding.UTF8.GetBytes(string.Join(".", _components)));
                return string.Concat(hash.Select(b => b.ToString("x2")));
            }
        }
    }
}
