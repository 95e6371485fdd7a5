// SKELETON
using System.Windows.Forms;
namespace DVDVideoSoft.AppFx
{
    public class DvsMain : LocalizableForm
    {
        protected virtual bool AskAboutProxyLogin(ref bool bRememberPasswd, ref string userName, ref string passwd, string proxyServer) { return false; }
        protected virtual bool CheckForPrerequisites() { return true; }
        protected virtual void FinishWaitForSomeActions() { }
        protected virtual void StartWaitForSomeActions() { }
        protected virtual string GetLocalizedString(string id) { return id; }
        protected virtual System.Net.WebProxy GetWebProxy() { return null; }
        public virtual void Init(bool configurationRequired, bool needToCreateDirs = true) { }
        protected virtual void InitProperties() { }
        protected virtual bool LoadPresets() { return false; }
        protected virtual void OnFormClosing(object sender, FormClosingEventArgs e) { }
        protected virtual void OnUpdateCheckerComplete(DVDVideoSoft.AppFxApi.UpdateCheckResult result, string sNewVersion) { }
        protected virtual void UpdateProxySettings() { }
        protected virtual void WriteProviderValues() { }
        protected virtual void doStartupCheck() { }
        protected virtual void showBanner(DVDVideoSoft.Utils.AdsHelper.CommonAdsUrl lnk, int delayInMs = 100) { }
    }
}
