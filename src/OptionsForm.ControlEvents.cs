/*
 * Event handlers for the options dialog keep dependent controls in step with the checkboxes and
 * combos that drive them, and reorder the name-part list. They also start licence activation. A
 * click on the activate button gathers the key and the system disk serial, then hands them to a
 * worker thread. That thread calls performRegistrationDelegate and returns the result through
 * AfterPerformRegistration. The activationFailed field is set while a registration is running, and
 * further activate clicks are ignored until it clears.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using DVDVideoSoft.AppFx;
using DVDVideoSoft.AppFxApi;
using DVDVideoSoft.Controls;
using DVDVideoSoft.DialogForms;
using DVDVideoSoft.Presets;
using DVDVideoSoft.Resources;
using DVDVideoSoft.Utils;
using DVDVideoSoft.VideoUtils;
using DVDVideoSoft.VideoFileToIPOD_EXTERN;
using DVDVideoSoft.YouTubeResources;
using DVDVideoSoft.SlibPinv;


namespace FreeAllDownload
{
	public partial class OptionsForm : OptionsFormBase
	{
		private void RefreshLogLevelControls(object sender, EventArgs e)
		{
			logLevelLabel.Enabled = enableLoggingCheckBox.Checked;
			logLevelCombo.Enabled = enableLoggingCheckBox.Checked;

			// A selection is only filled in when the combo is enabled, has items and has nothing
			// selected, so an existing user choice is never overwritten. The index comes from the
			// stored logLevel.
			if (logLevelCombo.Enabled && logLevelCombo.Items.Count > 0 && logLevelCombo.SelectedIndex == -1)
				logLevelCombo.SelectedIndex = GetComboIndexByLogLevel(logLevel);
		}

		private void OnKeyPressFilter(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar > 'A')
				e.KeyChar = e.KeyChar.ToString().ToUpper()[0];
		}

		private void OnUnusedEvent(object sender, EventArgs e)
		{
		}

		private void OnActivateClick(object sender, EventArgs e)
		{
			string key = activationKeyBox.Text.Trim();
			// A blank or whitespace-only key does nothing and leaves the controls enabled.
			if (string.IsNullOrEmpty(key))
				return;

			if (activationFailed)
				return;

			// This flag is set before the worker starts and cleared by RunRegistrationThread when
			// the worker finishes. Until then, repeated clicks return early at the check above.
			activationFailed = true;
			activationKeyBox.Enabled = false;
			activateButton.Enabled = false;

			string activationField1 = Localization.PayloadLoader.DecryptText(50728);
			string activationField2 = Localization.PayloadLoader.DecryptText(50736);
			// The serial belongs to the volume holding the system folder, and it is passed to the
			// activation data as decimal text.
			ulong diskSerial = SysUtils.GetDiskSerialNumber(Environment.GetFolderPath(Environment.SpecialFolder.System));
			string diskSerialText = diskSerial.ToString();

			DVDVideoSoft.SubscriptionMgr2.ActivationData data = new DVDVideoSoft.SubscriptionMgr2.ActivationData(key, diskSerialText, "", activationField1, activationField2, "", "");
			// Registration runs on its own thread, so the dialog stays responsive while
			// performRegistrationDelegate works.
			Thread registrationThread = new Thread(RunRegistrationThread);
			registrationThread.Start(data);
		}

		private void RunRegistrationThread(object state)
		{
			if (!(state is DVDVideoSoft.SubscriptionMgr2.ActivationData))
				return;

			logger.Debug(Localization.PayloadLoader.DecryptText(50744));

			DVDVideoSoft.SubscriptionMgr2.ActivationData data = state as DVDVideoSoft.SubscriptionMgr2.ActivationData;
			// If no delegate is set, this empty result is what reaches AfterPerformRegistration.
			DVDVideoSoft.SubscriptionMgr2.ActivationResult result = new DVDVideoSoft.SubscriptionMgr2.ActivationResult();

			try
			{
				if (performRegistrationDelegate != null)
					result = performRegistrationDelegate(data);
			}
			catch (DVDVideoSoft.SubscriptionMgr2.SubscriptionMgrException ex)
			{
				// Subscription errors keep their own system and custom codes. Any other exception
				// sets both codes to 100001.
				result = new DVDVideoSoft.SubscriptionMgr2.ActivationResult();
				result.ErrorCode = ex.SystemError;
				result.ExtendedErrorCode = ex.CustomError;
				logger.Debug(Localization.PayloadLoader.DecryptText(50814) + ex.SystemError + Localization.PayloadLoader.DecryptText(50896) + ex.CustomError + Localization.PayloadLoader.DecryptText(50938) + ex.ToString());
			}
			catch (Exception ex)
			{
				result = new DVDVideoSoft.SubscriptionMgr2.ActivationResult();
				result.ErrorCode = 100001;
				result.ExtendedErrorCode = 100001;
				logger.Debug(Localization.PayloadLoader.DecryptText(50944) + ex.ToString());
			}

			// Clearing the flag lets the next activate click start a new registration.
			activationFailed = false;

			// The result is only delivered while the form is still shown. If the dialog has been
			// hidden, the outcome is just logged.
			if (Visible)
				AfterPerformRegistration(result);

			logger.Debug(Localization.PayloadLoader.DecryptText(51020));
		}

		private void OnSetDefaultFolderClick(object sender, EventArgs e)
		{
			outputFolderTextBox.Text = (parent as Main).GetDefaultOutputFolder();
		}

		private void OnAcceleratedDownloadChanged(object sender, EventArgs e)
		{
			accelerationConnectionsBox.Enabled = acceleratedDownloadCheck.Checked;
			accelerationInfoLabel.Enabled = acceleratedDownloadCheck.Checked;
		}

		private void OnProxyModeChanged(object sender, EventArgs e)
		{
			UpdateProxyControls();
		}

		private void OnAboutGpuLinkClick(object sender, EventArgs e)
		{
			string url = DvsUrls.AboutCuda;
			// The provider reads the available transcoder type, with a default of 0. Only the ATI
			// value switches to the ATI page; every other value keeps the default link.
			DVDVideoSoft.VideoFileToIPOD_EXTERN.EGpuTranscoder transcoder = (DVDVideoSoft.VideoFileToIPOD_EXTERN.EGpuTranscoder)provider.get<int>(Defs.PN.TranscoderAvailableType.ToString(), 0);

			if (transcoder == DVDVideoSoft.VideoFileToIPOD_EXTERN.EGpuTranscoder.kGpu_ATI)
				url = DvsUrls.AboutAti;

			// A non-zero return from OpenUrlInBrowser counts as failure and is logged with the
			// URL.
			if (NetUtils.OpenUrlInBrowser(url) != 0)
				logger.Error(Localization.PayloadLoader.DecryptText(51092) + url + Localization.PayloadLoader.DecryptText(51134));
		}

		private void OnLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// Each link stores its LinkType in LinkData. Types other than the two handled here are
			// ignored.
			LinkType linkType = (LinkType)e.Link.LinkData;

			if (linkType == LinkType.BuySubscription)
			{
				if (NetUtils.OpenStoreUrl() != 0)
					logger.Error(Localization.PayloadLoader.DecryptText(51162));
			}
			else if (linkType == LinkType.InstallToolbar)
			{
				if (installToolbar != null)
					installToolbar();
			}
		}

		private void OnBrowserMenuClick(object sender, EventArgs e)
		{
			// The parent checkbox forces both browser sub-options to its state.
			ieMenuCheck.Checked = browserMenuCheck.Checked;
			firefoxMenuCheck.Checked = browserMenuCheck.Checked;
		}

		private void OnBrowserSubmenuClick(object sender, EventArgs e)
		{
			// The parent is checked whenever at least one sub-option is. For example, with IE off
			// and Firefox on, the parent stays checked.
			browserMenuCheck.Checked = ieMenuCheck.Checked || firefoxMenuCheck.Checked;
		}

		private void OnBrowseOutputFolderClick(object sender, EventArgs e)
		{
			// The current folder is only preselected if it exists, and a cancelled dialog leaves
			// the text unchanged.
			if (Directory.Exists(outputFolderTextBox.Text))
				folderBrowser.SelectedPath = outputFolderTextBox.Text;

			if (folderBrowser.ShowDialog() == DialogResult.OK)
				SetOutputFolder(folderBrowser.SelectedPath);
		}

		private void OnMoveItemsUpClick(object sender, EventArgs e)
		{
			// If the first selected item is already at the top, nothing moves and the list just
			// regains focus.
			if (namePartList.SelectedIndices.Count != 0 && namePartList.SelectedIndices[0] < 1)
			{
				namePartList.Focus();
				return;
			}

			namePartList.BeginUpdate();

			foreach (int index in namePartList.SelectedIndices)
			{
				// Clones are swapped in, so a single item instance is never placed at two
				// positions. For example, with A,B,C and C selected, slot 2 gets a copy of B and
				// slot 1 gets C, and the selection follows C to index 1.
				ListViewItem movedItem = namePartList.Items[index].Clone() as ListViewItem;
				namePartList.Items[index] = namePartList.Items[index - 1].Clone() as ListViewItem;
				namePartList.Items[index - 1] = movedItem;

				namePartList.Focus();
				namePartList.Items[index].Selected = false;
				namePartList.Items[index - 1].Focused = true;
				namePartList.Items[index - 1].Selected = true;
				namePartList.Items[index - 1].EnsureVisible();
			}

			namePartList.EndUpdate();

			OnSettingsChanged(sender, e);
		}

		private void OnMoveItemsDownClick(object sender, EventArgs e)
		{
			int selectedCount = namePartList.SelectedIndices.Count;

			// The move is refused when the last selected item is at the bottom. For example, with
			// 4 items, Count-2 is 2, so a selected index of 3 returns here.
			if (selectedCount != 0 && namePartList.SelectedIndices[selectedCount - 1] > namePartList.Items.Count - 2)
			{
				namePartList.Focus();
				return;
			}

			namePartList.BeginUpdate();

			// The selection is walked from its last entry downward, and each item is swapped with
			// the one below it.
			for (int i = selectedCount - 1; i >= 0; i--)
			{
				int index = namePartList.SelectedIndices[i];
				ListViewItem movedItem = namePartList.Items[index].Clone() as ListViewItem;
				namePartList.Items[index] = namePartList.Items[index + 1].Clone() as ListViewItem;
				namePartList.Items[index + 1] = movedItem;

				namePartList.Focus();
				namePartList.Items[index].Selected = false;
				namePartList.Items[index + 1].Focused = true;
				namePartList.Items[index + 1].Selected = true;
				namePartList.Items[index + 1].EnsureVisible();
			}

			namePartList.EndUpdate();

			OnSettingsChanged(sender, e);
		}

		private void OnFormatSelectionChanged(object sender, EventArgs e)
		{
			// The format checkbox is only enabled when the selected combo entry is past index 0.
			formatCheckBox.Enabled = presetCombo.SelectedIndex > 0;

			// presetIndexes maps the combo item to its preset. Extensions not listed below get the
			// default name.
			DVDVideoSoft.dlhpr_extern.WebMediaFormatType format = MediaFormatHelper.GetFormatByExt(presets[presetIndexes[presetCombo.SelectedIndex]].Extension);
			string formatName;

			switch (format)
			{
				case DVDVideoSoft.dlhpr_extern.WebMediaFormatType.MEDIA_FORMAT_TYPE_MP4:
					formatName = Localization.PayloadLoader.DecryptText(51234);
					break;
				case DVDVideoSoft.dlhpr_extern.WebMediaFormatType.MEDIA_FORMAT_TYPE_3GP:
					formatName = Localization.PayloadLoader.DecryptText(51266);
					break;
				case DVDVideoSoft.dlhpr_extern.WebMediaFormatType.MEDIA_FORMAT_TYPE_FLV:
					formatName = Localization.PayloadLoader.DecryptText(51256);
					break;
				case DVDVideoSoft.dlhpr_extern.WebMediaFormatType.MEDIA_FORMAT_TYPE_WEBM:
					formatName = Localization.PayloadLoader.DecryptText(51244);
					break;
				default:
					formatName = Localization.PayloadLoader.DecryptText(51276);
					break;
			}

			// The chosen format name is substituted into the text returned by
			// GetPreferVideoFormatText.
			formatCheckBox.Text = string.Format((string)GetPreferVideoFormatText(), formatName);
		}
	}
}
