// Stands in for WMI's ManagementObjectSearcher (System.Management), a Windows service that Mono does not
// implement. It answers the one query the watchdog makes,
// "SELECT CommandLine FROM Win32_Process WHERE ProcessId = N", from this machine's /proc.
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

namespace System.Management
{
    public class ManagementObjectSearcher
    {
        static readonly Regex ProcessQuery = new Regex(
            @"^\s*SELECT\s+CommandLine\s+FROM\s+Win32_Process\s+WHERE\s+ProcessId\s*=\s*(?<pid>\d+)\s*$",
            RegexOptions.IgnoreCase);

        readonly string queryString;

        public ManagementObjectSearcher(string queryString)
        {
            this.queryString = queryString;
        }

        public ManagementObjectCollection Get()
        {
            Match m = ProcessQuery.Match(queryString);
            if (!m.Success)
                throw new NotSupportedException("Unsupported query: " + queryString);

            var found = new List<ManagementObject>();
            string dir = "/proc/" + m.Groups["pid"].Value;
            if (Directory.Exists(dir))
            {
                var properties = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
                properties["CommandLine"] = ReadCommandLine(dir);
                found.Add(new ManagementObject(properties));
            }
            return new ManagementObjectCollection(found);
        }

        // WMI gives null where the command line cannot be read (ended, kernel or another user's process).
        static string ReadCommandLine(string dir)
        {
            try
            {
                string raw = File.ReadAllText(Path.Combine(dir, "cmdline"));
                return raw.Length == 0 ? null : raw.TrimEnd('\0').Replace('\0', ' ');
            }
            catch (IOException) { return null; }
            catch (UnauthorizedAccessException) { return null; }
        }
    }
}
