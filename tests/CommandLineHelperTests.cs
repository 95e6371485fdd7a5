using System;
using System.Diagnostics;
using System.IO;
using Localization;
using Xunit;

namespace FreeAllDownload.Tests
{
    public class CommandLineHelperTests
    {
        [Fact]
        public void ReadCmdArgsGathersValuesUntilTheNextSwitch()
        {
            // ReadCmdArgs reads the process's own command line, so it runs in a child process
            // (Mono's C# shell) that loads the program and prints what was parsed.
            string key = PayloadLoader.DecryptText(62592), stop = PayloadLoader.DecryptText(62604), sep = PayloadLoader.DecryptText(62598);
            string script = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".cs");
            File.WriteAllText(script, "var read = FreeAllDownload.CommandLineHelper.ReadCmdArgs();\n"
                + "var d = (System.Collections.Generic.IDictionary<string, string>)typeof(FreeAllDownload.CommandLineHelper)"
                + ".GetField(\"arguments\", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).GetValue(null);\n"
                + "foreach (var p in d) System.Console.WriteLine(p.Key + \"=\" + p.Value + \"|\");\n");
            string[] args = { "plain", key + "A", "1", "2", stop + "x", key + "A", "3", stop + "y", key + "B" };
            var psi = new ProcessStartInfo("csharp", "-r:\"" + typeof(CommandLineHelper).Assembly.Location + "\" -s \"" + script + "\" " + string.Join(" ", args))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            };
            string output;
            using (Process child = Process.Start(psi))
            {
                output = child.StandardOutput.ReadToEnd();
                child.WaitForExit();
            }
            File.Delete(script);
            // Only switches are keys; the values end at an argument with the stop prefix; a
            // repeated switch keeps its first values; a switch without values maps to "".
            string expected = key + "A=" + ("1" + sep + "2" + sep).TrimEnd(' ') + "|\n" + key + "B=|\n";
            Assert.Equal(expected, output.Replace("\r", ""));
        }
    }
}
