/*
 * Supplies the Main form with untyped wrappers: each one casts an object argument to a specific
 * WinForms type and then subscribes a handler, sets a property or runs a layout call, while others
 * return localized strings from DVDVideoSoft.YouTubeResources.Strings. AppVersion turns a version
 * string into major and minor integers and compares it with another version. DpiLayoutAdjuster
 * saves the banner font and control positions in Init, and later Adjust calls rebuild the layout
 * from those saved values.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DVDVideoSoft.AppFx;
using DVDVideoSoft.Utils;
using Localization;

namespace FreeAllDownload
{
	public partial class Main : DvsMain
	{
		/// <summary>
		/// Arguments arrive as object, so a wrong runtime type fails here with
		/// InvalidCastException. A null item passes the cast and then throws NullReferenceException
		/// on the subscription.
		/// </summary>
		internal static void BindCheckedChanged(object item, object handler)
		{
			((ToolStripMenuItem)item).CheckedChanged += (EventHandler)handler;
		}

		internal static void SetToolStripForeColor(object item, Color color)
		{
			((ToolStripItem)item).ForeColor = color;
		}

		internal static void SetComboDropDownStyle(object comboBox, ComboBoxStyle style)
		{
			((ComboBox)comboBox).DropDownStyle = style;
		}

		internal static void SetFormattingEnabled(object listControl, bool enabled)
		{
			((ListControl)listControl).FormattingEnabled = enabled;
		}

		internal static void BindComboDrawItem(object comboBox, object handler)
		{
			((ComboBox)comboBox).DrawItem += (DrawItemEventHandler)handler;
		}

		internal static void BindComboMeasureItem(object comboBox, object handler)
		{
			((ComboBox)comboBox).MeasureItem += (MeasureItemEventHandler)handler;
		}

		internal static void BindComboSelectedIndexChanged(object comboBox, object handler)
		{
			((ComboBox)comboBox).SelectedIndexChanged += (EventHandler)handler;
		}

		internal static Color GetWindowColor()
		{
			// Read on each call, so it follows the system colour scheme in effect at that moment.
			return SystemColors.Window;
		}

		internal static void SetControlContextMenuStrip(object control, object menu)
		{
			((Control)control).ContextMenuStrip = (ContextMenuStrip)menu;
		}

		internal static void SetControlTabStop(object control, bool tabStop)
		{
			((Control)control).TabStop = tabStop;
		}

		internal static void BindControlMouseMove(object control, object handler)
		{
			((Control)control).MouseMove += (MouseEventHandler)handler;
		}

		internal static void SetNotifyIconContextMenuStrip(object notifyIcon, object menu)
		{
			((NotifyIcon)notifyIcon).ContextMenuStrip = (ContextMenuStrip)menu;
		}

		internal static void BindNotifyIconMouseClick(object notifyIcon, object handler)
		{
			((NotifyIcon)notifyIcon).MouseClick += (MouseEventHandler)handler;
		}

		internal static void SetPictureBoxTabStop(object pictureBox, bool tabStop)
		{
			((PictureBox)pictureBox).TabStop = tabStop;
		}

		internal static void SetAutoScaleMode(object container, AutoScaleMode mode)
		{
			((ContainerControl)container).AutoScaleMode = mode;
		}

		internal static object GetControlControls(object control)
		{
			// Returns the control's live collection, not a copy, so adding to it changes the
			// control itself.
			return ((Control)control).Controls;
		}

		internal static void SetControlName(object control, object name)
		{
			((Control)control).Name = (string)name;
		}

		internal static void BindFormActivated(object form, object handler)
		{
			((Form)form).Activated += (EventHandler)handler;
		}

		internal static void BindFormLoad(object form, object handler)
		{
			((Form)form).Load += (EventHandler)handler;
		}

		internal static void BindFormShown(object form, object handler)
		{
			((Form)form).Shown += (EventHandler)handler;
		}

		internal static void BindControlLocationChanged(object control, object handler)
		{
			((Control)control).LocationChanged += (EventHandler)handler;
		}

		internal static void BindControlHelpRequested(object control, object handler)
		{
			((Control)control).HelpRequested += (HelpEventHandler)handler;
		}

		internal static void BindControlResize(object control, object handler)
		{
			((Control)control).Resize += (EventHandler)handler;
		}

		/// <summary>
		/// With performLayout true, pending layout runs at once. With false, it waits for the next
		/// layout pass.
		/// </summary>
		internal static void ResumeControlLayout(object control, bool performLayout)
		{
			((Control)control).ResumeLayout(performLayout);
		}

		internal static void PerformControlLayout(object control)
		{
			((Control)control).PerformLayout();
		}

		/// <summary>
		/// The component must implement ISupportInitialize. EndInit closes the matching BeginInit
		/// batch so that deferred settings take effect.
		/// </summary>
		internal static void EndComponentInit(object component)
		{
			((System.ComponentModel.ISupportInitialize)component).EndInit();
		}

		internal static void ResumeControlLayoutOnce(object control, bool performLayout)
		{
			((Control)control).ResumeLayout(performLayout);
		}

		internal static void PerformControlLayoutOnce(object control)
		{
			((Control)control).PerformLayout();
		}

		internal static object GetInternetConnectionErrorText()
		{
			// The resource lookup runs on every call, so the text follows whichever culture the
			// resources resolve at that moment.
			return DVDVideoSoft.YouTubeResources.Strings.InternetConnectionError;
		}

		internal static object GetNetworkConnectionRefusedText()
		{
			return DVDVideoSoft.YouTubeResources.Strings.NetworkConnectionRefused;
		}

		internal static void SetControlTabIndex(object control, int tabIndex)
		{
			((Control)control).TabIndex = tabIndex;
		}

		internal static object GetDescriptionText()
		{
			return DVDVideoSoft.YouTubeResources.Strings.Description;
		}

		internal static object GetResolutionText()
		{
			return DVDVideoSoft.YouTubeResources.Strings.Resolution;
		}

		internal static object GetTryYTDownloaderLiteText()
		{
			return DVDVideoSoft.YouTubeResources.Strings.TryYTDownloaderLite;
		}

		internal static void SetLinkLabelLinkArea(object linkLabel, LinkArea linkArea)
		{
			((LinkLabel)linkLabel).LinkArea = linkArea;
		}

		internal static object GetToDownloadSingleLinkText()
		{
			return DVDVideoSoft.YouTubeResources.Strings.ToDownloadSingleLink;
		}

		internal static void SetLinkLabelUseCompatibleTextRendering(object linkLabel, bool useCompatible)
		{
			((LinkLabel)linkLabel).UseCompatibleTextRendering = useCompatible;
		}

		internal static object GetMakeSureYouCanSuccessfullyText()
		{
			return DVDVideoSoft.YouTubeResources.Strings.MakeSureYouCanSuccessfully;
		}

		internal static object GetAccessVideoWithBrowserText()
		{
			return DVDVideoSoft.YouTubeResources.Strings.AccessVideoWithBrowser;
		}

		internal static object GetLinkLabelLinks(object linkLabel)
		{
			return ((LinkLabel)linkLabel).Links;
		}

		internal static object AddLinkLabelLink(object links, int start, int length, object linkData)
		{
			return ((LinkLabel.LinkCollection)links).Add(start, length, linkData);
		}

		internal static object GetTemporarilyDisableSoftwareText()
		{
			return DVDVideoSoft.YouTubeResources.Strings.TemporarilyDisableSoftware;
		}

		internal static object GetIfNetworkBehindProxyText()
		{
			return DVDVideoSoft.YouTubeResources.Strings.IfNetworkBehindProxy;
		}

		internal static object GetConfigureOurSoftwareText()
		{
			return DVDVideoSoft.YouTubeResources.Strings.ConfigureOurSoftware;
		}

		internal static object GetToUseProxyText()
		{
			return DVDVideoSoft.YouTubeResources.Strings.ToUseProxy;
		}

		internal static object GetContactSupportTeamText()
		{
			return DVDVideoSoft.YouTubeResources.Strings.ContactSupportTeam;
		}

		internal static object GetDescribeProblemText()
		{
			return DVDVideoSoft.YouTubeResources.Strings.DescribeProblem;
		}

		internal static object GetContactInternetProviderText()
		{
			return DVDVideoSoft.YouTubeResources.Strings.ContactInternetProvider;
		}

		internal class AppVersion
		{
			/// <summary>
			/// Splits at the last dot. For "3.12", index is 1, major becomes 3 and minor becomes
			/// 12. With no dot, both fields keep their default of 0.
			/// </summary>
			public AppVersion(string version)
			{
				int index = version.LastIndexOf('.');
				if (index == -1)
				{
					return;
				}
				// Every occurrence of the string from PayloadLoader.DecryptText is removed from
				// the major part before it is parsed.
				string value = version.Substring(0, index).Replace(PayloadLoader.DecryptText(44040), "");
				// An empty major part, as in ".5", returns before minor is parsed, so the version
				// stays 0.0.
				if (string.IsNullOrEmpty(value))
				{
					return;
				}
				// A failed parse leaves major at 0, so unparsable text ranks below any real
				// version.
				if (!int.TryParse(value, out this.major))
				{
					this.major = 0;
				}
				value = version.Substring(index + 1);
				if (!int.TryParse(value, out this.minor))
				{
					this.minor = 0;
				}
			}

			public bool IsNewerThan(string version)
			{
				// Splits the argument at the first occurrence of a separator taken from
				// PayloadLoader.DecryptText. With no separator, the method answers false.
				int index = version.IndexOf(PayloadLoader.DecryptText(44046));
				if (index == -1)
				{
					return false;
				}
				// A second separator after the first makes the method answer false.
				if (version.IndexOf(PayloadLoader.DecryptText(44052), index + 1) != -1)
				{
					return false;
				}
				// A trailing separator would leave the minor part empty, so that case answers
				// false before any parsing.
				if (index == version.Length - 1)
				{
					return false;
				}
				string majorText = version.Substring(0, index);
				string minorText = version.Substring(index + 1);
				// int.Parse throws FormatException when either part is not numeric, including an
				// empty major part when the separator comes first.
				return this.IsNewerThanParts(int.Parse(majorText), int.Parse(minorText));
			}

			public bool IsNewerThanParts(int otherMajor, int otherMinor)
			{
				// True only when the other version is strictly greater. With this at 3.12: (3,13)
				// gives true, (4,0) gives true, (2,99) gives false and (3,12) gives false.
				return otherMajor > this.major || (otherMajor == this.major && otherMinor > this.minor);
			}

			private int major;

			private int minor;
		}

		private partial class DpiLayoutAdjuster : LayoutAdjusterBase
		{
			/// <summary>
			/// Stored as object and cast back to Main on each use.
			/// </summary>
			private object owner;

			/// <summary>
			/// The banner font as it was at Init. Scaling always starts from it, so repeated Adjust
			/// calls do not keep shrinking the text.
			/// </summary>
			private Font font;

			/// <summary>
			/// The preset combo box position at Init. The DPI shift is applied to this saved point,
			/// so the box moves up one pixel once instead of drifting on every call.
			/// </summary>
			private Point locationAbove;

			private Point locationBelow;

			/// <summary>
			/// Index 1 holds the window's designed width, taken when the adjuster is made.
			/// </summary>
			private object[] specificFlags;

			private System.Collections.Generic.Dictionary<string, int> initialDimensionsWidth = new System.Collections.Generic.Dictionary<string, int>();

			public DpiLayoutAdjuster(Main owner)
			{
				this.owner = owner;
				// The window width is read at construction, before Init runs. Index 0 stays null.
				this.specificFlags = new object[] { null, owner.Width };
			}

			public override void Init(Form form = null)
			{
				// The base class initializes first, then this class takes its snapshots of the
				// owner's controls.
				base.Init(form);
				this.font = ((Main)this.owner).bannerPanel.Font;
				this.locationAbove = ((Main)this.owner).presetComboBox.Location;
				this.locationBelow = ((Main)this.owner).ActionButton.Location;
			}

			public override void Adjust(bool cultureChanged, bool dpiChanged)
			{
				// The DPI step runs first, so the centring below runs after the banner font and
				// text have been reset.
				this.AdjustOnDpiChange();
				this.AdjustOnCultureChange(cultureChanged);
			}

			public override void AdjustOnCultureChange(bool cultureChanged)
			{
				Main main = (Main)this.owner;
				// Each control is centred in the banner. For example, a 400-pixel banner and a
				// 120-pixel label give Left 140. Integer division drops the odd pixel, and a label
				// wider than the banner gets a negative Left.
				main.downloadsLinkLabel.Left = (main.bannerPanel.Width - main.downloadsLinkLabel.Width) / 2;
				main.defaultLink.Left = (main.bannerPanel.Width - main.defaultLink.Width) / 2;
				main.sizeLabel.Left = (main.bannerPanel.Width - main.sizeLabel.Width) / 2;
				main.actionButton2.Left = (main.bannerPanel.Width - main.actionButton2.Width) / 2;
			}

			public override void AdjustOnDpiChange()
			{
				Main main = (Main)this.owner;
				// Only scaling above 96 dpi (100%) triggers the change. At exactly 96 dpi, the
				// font and position keep their current values.
				if (((LocalizableForm)this.owner).dpiX > 96f)
				{
					// Sets the font to 90% of the saved size, for example 9pt becomes 8.1pt,
					// keeping the saved family and style.
					main.bannerPanel.Font = new Font(this.font.FontFamily, 0.9f * this.font.Size, this.font.Style);
					main.presetComboBox.Location = new Point(this.locationAbove.X, this.locationAbove.Y - 1);
				}
				// Assigns the text its own value, which runs the panel's Text setter again after
				// any font change.
				main.bannerPanel.Text = main.bannerPanel.Text;
			}
		}
	}
}
