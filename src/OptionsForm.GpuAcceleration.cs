/*
 * Sets up the GPU acceleration section of the options form from values read through provider.
 * InitializeAccelerationOptions caps both connection spinners, decides whether acceleration may be
 * turned on, and then calls UpdateGpuIcon and ShowEncoderLogo to set the banner, checkbox label
 * and logo. Both methods read provider values, so provider must be set before they run.
 */
using System;
using DVDVideoSoft.DialogForms;
using System.Windows.Forms;
using DVDVideoSoft.AppFxApi;
using FreeAllDownload.Properties;

namespace FreeAllDownload
{
    public partial class OptionsForm : OptionsFormBase
    {
		private void InitializeAccelerationOptions()
		{
			accelerationConnectionsBox.Maximum = Main.MAX_NR_OF_CONNECTIONS_WITH_ACCELERATION;
			proxyConnectionsBox.Maximum = Main.MAX_NR_OF_CONNECTIONS_WITH_ACCELERATION;

			// Missing keys fall back to kGpu_None and kNotTested, which leaves acceleration
			// unavailable.
			DVDVideoSoft.VideoFileToIPOD_EXTERN.EGpuTranscoder aType = (DVDVideoSoft.VideoFileToIPOD_EXTERN.EGpuTranscoder)this.provider.get<int>(DVDVideoSoft.AppFxApi.Defs.PN.TranscoderAvailableType.ToString(), (int)DVDVideoSoft.VideoFileToIPOD_EXTERN.EGpuTranscoder.kGpu_None);
			DVDVideoSoft.Utils.SystemHelper.ETranscoderAvailability aResult = (DVDVideoSoft.Utils.SystemHelper.ETranscoderAvailability)this.provider.get<int>(DVDVideoSoft.AppFxApi.Defs.PN.TranscoderAvailability.ToString(), (int)DVDVideoSoft.Utils.SystemHelper.ETranscoderAvailability.kNotTested);
			bool forbidAccelerate = this.provider.get<bool>(DVDVideoSoft.AppFxApi.Defs.PN.ForbidAccelerateEncodingOption.ToString(), false);

			// Acceleration is allowed only when it is not forbidden, the test result is kGpuIsOk
			// and a GPU type was found.
			bool e = !forbidAccelerate
				&& aResult == DVDVideoSoft.Utils.SystemHelper.ETranscoderAvailability.kGpuIsOk
				&& aType != DVDVideoSoft.VideoFileToIPOD_EXTERN.EGpuTranscoder.kGpu_None;

			// A saved AccelerateEncoding value of true is ignored when acceleration is not
			// allowed, so the box shows unchecked.
			accelerationCheck.Checked = e && this.provider.get<bool>(DVDVideoSoft.AppFxApi.Defs.PN.AccelerateEncoding.ToString());
			accelerationCheck.Enabled = e;
			// The help link is shown in place of a usable checkbox.
			accelerationHelpLink.Visible = !e;

			UpdateGpuIcon();
			ShowEncoderLogo(true);
		}

		private void UpdateGpuIcon()
		{
			DVDVideoSoft.Utils.SystemHelper.ETranscoderAvailability aResult = (DVDVideoSoft.Utils.SystemHelper.ETranscoderAvailability)this.provider.get<int>(DVDVideoSoft.AppFxApi.Defs.PN.TranscoderAvailability.ToString(), (int)DVDVideoSoft.Utils.SystemHelper.ETranscoderAvailability.kNotTested);
			DVDVideoSoft.VideoFileToIPOD_EXTERN.EGpuTranscoder aType = (DVDVideoSoft.VideoFileToIPOD_EXTERN.EGpuTranscoder)this.provider.get<int>(DVDVideoSoft.AppFxApi.Defs.PN.TranscoderAvailableType.ToString(), (int)DVDVideoSoft.VideoFileToIPOD_EXTERN.EGpuTranscoder.kGpu_None);
			// CUDA and ATI each add their own suffix to this base name; any other type sets it to
			// null, which hides the banner.
			string aOption = Localization.PayloadLoader.DecryptText(49758);

			if (aType == DVDVideoSoft.VideoFileToIPOD_EXTERN.EGpuTranscoder.kGpu_CUDA)
				aOption += Localization.PayloadLoader.DecryptText(49828);
			else if (aType == DVDVideoSoft.VideoFileToIPOD_EXTERN.EGpuTranscoder.kGpu_ATI)
				aOption += Localization.PayloadLoader.DecryptText(49852);
			else
				aOption = null;

			bannerBox.SizeMode = PictureBoxSizeMode.AutoSize;

			if (string.IsNullOrEmpty(aOption))
			{
				bannerBox.Visible = false;
			}
			else
			{
				// The resource name is the base plus the type suffix, an extra part added when the
				// result is not kGpuIsOk, and a closing part. A detected but untested GPU
				// therefore gets a different image than a working one.
				bannerBox.Image = new System.Drawing.Bitmap(typeof(DVDVideoSoft.Resources.CommonData).Assembly.GetManifestResourceStream(aOption
					+ (aResult == DVDVideoSoft.Utils.SystemHelper.ETranscoderAvailability.kGpuIsOk ? "" : Localization.PayloadLoader.DecryptText(49870))
					+ Localization.PayloadLoader.DecryptText(49884)));
			}

			// Every branch fills the same format text with a type-specific argument; the last
			// branch also runs a Replace on the result.
			if (aType == DVDVideoSoft.VideoFileToIPOD_EXTERN.EGpuTranscoder.kGpu_ATI)
			{
				accelerationCheck.Text = string.Format((string)GetAccelerateVideoEncodingFormatText(), Localization.PayloadLoader.DecryptText(49896));
			}
			else if (aType == DVDVideoSoft.VideoFileToIPOD_EXTERN.EGpuTranscoder.kGpu_CUDA)
			{
				accelerationCheck.Text = string.Format((string)GetAccelerateVideoEncodingFormatText(), Localization.PayloadLoader.DecryptText(49906));
			}
			else
			{
				accelerationCheck.Text = string.Format((string)GetAccelerateVideoEncodingFormatText(), Localization.PayloadLoader.DecryptText(49922))
					.Replace(Localization.PayloadLoader.DecryptText(49932), Localization.PayloadLoader.DecryptText(49940));
			}
		}

		private void ShowEncoderLogo(bool enabled)
		{
			gpuLogoPicture.SizeMode = PictureBoxSizeMode.AutoSize;
			// Passing false adds an extra part to the resource name, which selects a different
			// image.
			gpuLogoPicture.Image = new System.Drawing.Bitmap(typeof(DVDVideoSoft.Resources.CommonData).Assembly.GetManifestResourceStream(Localization.PayloadLoader.DecryptText(49946)
				+ (enabled ? "" : Localization.PayloadLoader.DecryptText(50058))
				+ Localization.PayloadLoader.DecryptText(50072)));
		}
    }
}
