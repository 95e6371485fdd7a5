/*
 * Starts the local site under mono on a free loopback port and passes that port through
 * LOCALSITE_PORT to both this process and the child. It then waits until the site answers before
 * any test in the LocalSite collection runs, and disposing kills the site.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FreeAllDownload.Tests
{
    /// <summary>
    /// Runs the local video site (stubs/LocalSite) on a free port for the tests that need it, and
    /// points this process at it through the site's setting LOCALSITE_PORT, as the README's start
    /// command does for the program.
    /// </summary>
    public sealed class LocalSiteFixture : IDisposable
    {
        private readonly Process site;

        public int Port { get; }

        public LocalSiteFixture()
        {
            // Binding to port 0 lets the system pick a free port, which is released again for the
            // site to take.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Environment.SetEnvironmentVariable("LOCALSITE_PORT", Port.ToString());

            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LocalSite.exe");
            var psi = new ProcessStartInfo("mono", "\"" + exe + "\"") { UseShellExecute = false, RedirectStandardOutput = true };
            psi.EnvironmentVariables["LOCALSITE_PORT"] = Port.ToString();
            site = Process.Start(psi);
            // Reading stdout asynchronously into an empty handler keeps the redirected pipe
            // drained, so the site does not block while writing.
            site.OutputDataReceived += (s, e) => { };
            site.BeginOutputReadLine();
            // Up to 600 tries 100 ms apart, about a minute, before giving up.
            for (int i = 0; i < 600; i++)
            {
                try
                {
                    using (var client = new WebClient())
                    {
                        client.DownloadString(Url("/update/programs.txt"));
                        return;
                    }
                }
                catch (WebException)
                {
                    Thread.Sleep(100);
                }
            }
            throw new TimeoutException("the local site did not start");
        }

        public string Url(string pathAndQuery)
        {
            return "http://127.0.0.1:" + Port + pathAndQuery;
        }

        public void Dispose()
        {
            if (!site.HasExited)
            {
                site.Kill();
            }
        }
    }

    /// <summary>
    /// xUnit builds one fixture for all classes marked with the "LocalSite" collection and disposes
    /// it after they finish.
    /// </summary>
    [CollectionDefinition("LocalSite")]
    public class LocalSiteCollection : ICollectionFixture<LocalSiteFixture>
    {
    }
}
