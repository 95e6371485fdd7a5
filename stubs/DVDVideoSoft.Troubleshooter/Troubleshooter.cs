// Stand-in for the network troubleshooter, which tested the connection to the maker's servers
// through the configured proxy and could change the proxy settings. Those servers can't be
// reached from here, so no test is run: the dialog shows the proxy settings in use, read from
// the program's preferences, and changes nothing (OnProxyChanged is never raised).
using System.Windows.Forms;
using DVDVideoSoft.AppFxApi;
using DVDVideoSoft.Utils;

namespace DVDVideoSoft.Troubleshooter
{
    public class Troubleshooter
    {
        /// <summary>Raised after the troubleshooter changed the proxy settings.</summary>
        public event VoidDelegate OnProxyChanged;

        private readonly PropsProvider provider;
        private readonly ILogWriter logger;

        public Troubleshooter(PropsProvider provider, ILogWriter log)
        {
            this.provider = provider;
            this.logger = log;
        }

        public DialogResult ShowModal(Form owner)
        {
            int useProxy = provider.getInt(Defs.CommonPN.UseProxy.ToString());
            string proxy;
            if (useProxy == (int)NetUtils.ProxyConfiguration.NoProxy)
                proxy = "no proxy";
            else if (useProxy == (int)NetUtils.ProxyConfiguration.SystemProxy)
                proxy = "the system proxy settings";
            else
                proxy = "the proxy " + provider.getString(Defs.PN.ProxyAddress.ToString()) + ":" + provider.getString(Defs.PN.ProxyPort.ToString());

            if (logger != null)
                logger.Debug("Troubleshooter: connection uses " + proxy);

            return MessageBox.Show(owner,
                "Connection settings: the program connects through " + proxy + ".\n\n" +
                "The connection tests of the troubleshooter need the maker's servers, which can't be reached from this copy of the program, so no test was run and nothing was changed.",
                "Troubleshooter", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
