using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using DVDVideoSoft.AppFxApi;
using Localization;
using Xunit;

namespace FreeAllDownload.Tests
{
    public class CommandLineJobTests
    {
        private static Process StartProgram(string home, string argument)
        {
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "FreeAllDownload.exe");
            var psi = new ProcessStartInfo("mono", "\"" + exe + "\" " + argument) { UseShellExecute = false };
            // Its own registry, settings and window list (the WinApi stand-in's folder in TMPDIR).
            psi.EnvironmentVariables["HOME"] = psi.EnvironmentVariables["TMPDIR"] = psi.EnvironmentVariables["XDG_CONFIG_HOME"] = home;
            return Process.Start(psi);
        }

        [Fact]
        public void ASecondStartHandsItsArgumentToTheRunningCopyAndTheSwitchesTakeEffect()
        {
            // A second start finds the running copy's window, hands it its arguments and exits.
            string home = Path.Combine(TestProgram.DataRoot, "second-start");
            Directory.CreateDirectory(home);
            string url = "http://127.0.0.1:1/watch?v=v01";
            Process first = StartProgram(home, "");
            try
            {
                Assert.True(TestProgram.PumpUntil(() => Directory.GetDirectories(home, "winapi-windows-*").Length == 1
                    && Directory.GetFiles(Directory.GetDirectories(home, "winapi-windows-*")[0]).Length == 1, 60000));
                using (Process second = StartProgram(home, url))
                {
                    bool exited = second.WaitForExit(60000);
                    if (!exited)
                        second.Kill();
                    Assert.True(exited);
                    Assert.Equal(0, second.ExitCode);
                }
                Assert.False(first.HasExited);
                // The running copy got the text (split there on the hidden separator
                // DecryptText(47894), Main.WndProc, before ProcessCopyData queues the parts).
                string log = Path.Combine(home, "DVDVideoSoft", "Logs", "FreeAllDownload.log");
                Assert.True(TestProgram.PumpUntil(() => File.ReadAllText(log).Contains(url + PayloadLoader.DecryptText(47894)), 10000));
            }
            finally
            {
                first.Kill();
                first.WaitForExit();
            }

            // The switches (their keys are hidden: DecryptText(62592) prefix and each name), as
            // ReadCmdArgs stores them, applied when the window is shown.
            TestProgram.ResetState();
            var switches = (IDictionary<string, string>)typeof(CommandLineHelper).GetField("arguments", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            string outputDir = Path.Combine(TestProgram.DataRoot, "out");
            switches[PayloadLoader.DecryptText(62646)] = outputDir;   // OutputDir
            switches[PayloadLoader.DecryptText(62702)] = "3";         // PresetCIndex
            switches[PayloadLoader.DecryptText(62610)] = "";          // Exit
            try
            {
                Main main = TestProgram.OpenMainWindow();
                Assert.Equal(outputDir, main.GetProvider().getString(Defs.PN.OutputFolder.ToString()));
                Assert.Equal(3, TestProgram.Field<ComboBox>(main, "presetComboBox").SelectedIndex);
                // Exit: the program ends when a batch of downloads is over.
                TestProgram.Call(main, "ProcessDownloads");
                TestProgram.Pump(300);
                Assert.True(main.IsDisposed);
            }
            finally
            {
                switches.Clear();
                TestProgram.ResetState();
            }
        }
    }
}
