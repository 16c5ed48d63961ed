/*
 * Blocks until no other process has a command line containing both the search name and "msiexec",
 * checking once per second. Each pass queries WMI for every other process's command line and stops
 * at the first match, so the loop ends only after a full pass finds none.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Management;
using System.Threading;

namespace Watchdog
{
    class Program
    {
        static void Main(string[] args)
        {
            int watchdogPid = Process.GetCurrentProcess().Id;
            string searchName = "CircuitPro"; // フォールバック用
            
            // The first argument, if given, replaces the default name.
            if (args.Count() > 0)
            {
                searchName = args[0];
            }

            bool found = true;

            // 対象のインストーラ（msiexec）プロセスが消えるまでループ
            do
            {
                Thread.Sleep(1000); // 1秒待機
                // Reset on each pass, so a process that has gone away no longer keeps the loop
                // running.
                found = false;

                string query;
                ManagementObjectSearcher searcher;
                string cmd;

                var processes = Process.GetProcesses();
                foreach (var p in processes)
                {
                    // Skips itself, since its own command line holds the name when it is passed as
                    // an argument.
                    if (p.Id == watchdogPid) continue;

                    // プロセスのコマンドラインを取得して判定
                    query = "SELECT CommandLine FROM Win32_Process WHERE ProcessId = " + p.Id.ToString();
                    // WMI errors for one process are swallowed, so that process counts as no
                    // match.
                    try
                    {
                        searcher = new ManagementObjectSearcher(query);
                        foreach (ManagementObject mo in searcher.Get())
                        {
                            try
                            {
                                // A null CommandLine makes ToString throw, and the empty catch
                                // skips that entry; both checks are case-sensitive substring
                                // tests.
                                cmd = mo["CommandLine"].ToString();

                                // 判定基準: コマンドラインに対象名と msiexec の両方を含む
                                if (cmd.Contains(searchName) && cmd.Contains("msiexec"))
                                {
                                    found = true;
                                    break;
                                }
                            }
                            catch {}
                        }
                    }
                    catch {}

                    // The inner break only leaves the WMI result loop, so this one stops the scan
                    // of the remaining processes.
                    if (found)
                    {
                        break;
                    }
                }
            }
            while (found);
        }
    }
}
