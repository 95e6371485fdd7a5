/*
 * Gives the options form small static helpers that each cast an object argument to a Windows Forms
 * type or to ISupportInitialize, then read or set one property, attach one event handler, or call
 * one layout or initialization method. A nested adjuster enlarges and shifts a few of the form's
 * controls when the horizontal DPI is above 96. Its Init must run first to capture baseline
 * heights, locations and a maximum size, and AdjustOnDpiChange rebuilds the enlarged values from
 * those baselines. Enums and delegates for sites, links, filename parts, tabs and activation
 * follow.
 */
using DVDVideoSoft.SubscriptionMgr2;
using DVDVideoSoft.DialogForms;
using System;
using System.Windows.Forms;
using DVDVideoSoft.VideoUtils;
using System.Runtime.CompilerServices;
using DVDVideoSoft.AppFx;
using System.Windows.Forms.VisualStyles;
using DVDVideoSoft.Utils;
using DVDVideoSoft.Controls;
using static FreeAllDownload.OptionsForm;

namespace FreeAllDownload
{
	public partial class OptionsForm : OptionsFormBase
	{
		/// <summary>
		/// NoInlining keeps the JIT from folding this body into its callers, so each helper stays a
		/// distinct call. A target of the wrong type throws InvalidCastException, and a null target
		/// throws NullReferenceException.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetPictureBoxTabStop(System.Object target, System.Boolean value)
		{
			((System.Windows.Forms.PictureBox)target).TabStop = value;
		}
		/// <summary>
		/// This adds to the event rather than replacing it, so binding the same delegate twice
		/// makes it run twice per value change.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void BindNumericValueChanged(System.Object target, System.Object value)
		{
			((System.Windows.Forms.NumericUpDown)target).ValueChanged += (System.EventHandler)value;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetTabHotTrack(System.Object target, System.Boolean value)
		{
			((System.Windows.Forms.TabControl)target).HotTrack = value;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetTabSelectedIndex(System.Object target, System.Int32 value)
		{
			((System.Windows.Forms.TabControl)target).SelectedIndex = value;
		}
		/// <summary>
		/// The value is cast to IButtonControl, so any Button fits, and a null value clears the
		/// accept button.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetFormAcceptButton(System.Object target, System.Object value)
		{
			((System.Windows.Forms.Form)target).AcceptButton = (System.Windows.Forms.IButtonControl)value;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetContainerAutoScaleMode(System.Object target, System.Windows.Forms.AutoScaleMode value)
		{
			((System.Windows.Forms.ContainerControl)target).AutoScaleMode = value;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetFormCancelButton(System.Object target, System.Object value)
		{
			((System.Windows.Forms.Form)target).CancelButton = (System.Windows.Forms.IButtonControl)value;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static System.Object GetControlChildren(System.Object target)
		{
			// The form's own ControlCollection comes back typed as object, so callers must cast it
			// before enumerating or adding children.
			return ((System.Windows.Forms.Control)target).Controls;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetFormKeyPreview(System.Object target, System.Boolean value)
		{
			((System.Windows.Forms.Form)target).KeyPreview = value;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetFormMinimizeBox(System.Object target, System.Boolean value)
		{
			((System.Windows.Forms.Form)target).MinimizeBox = value;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetControlName(System.Object target, System.Object value)
		{
			((System.Windows.Forms.Control)target).Name = (System.String)value;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetFormShowInTaskbar(System.Object target, System.Boolean value)
		{
			((System.Windows.Forms.Form)target).ShowInTaskbar = value;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void AddFormActivatedHandler(System.Object target, System.Object value)
		{
			((System.Windows.Forms.Form)target).Activated += (System.EventHandler)value;
		}
		/// <summary>
		/// The value must be a FormClosingEventHandler; a plain EventHandler fails the cast.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void AddFormClosingHandler(System.Object target, System.Object value)
		{
			((System.Windows.Forms.Form)target).FormClosing += (System.Windows.Forms.FormClosingEventHandler)value;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void AddFormLoadHandler(System.Object target, System.Object value)
		{
			((System.Windows.Forms.Form)target).Load += (System.EventHandler)value;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void AddFormShownHandler(System.Object target, System.Object value)
		{
			((System.Windows.Forms.Form)target).Shown += (System.EventHandler)value;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void AddControlKeyUpHandler(System.Object target, System.Object value)
		{
			((System.Windows.Forms.Control)target).KeyUp += (System.Windows.Forms.KeyEventHandler)value;
		}
		/// <summary>
		/// Passing true also runs any pending layout at once, while false only lifts the suspension
		/// and leaves layout for later.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void ResumeControlLayout(System.Object target, System.Boolean value)
		{
			((System.Windows.Forms.Control)target).ResumeLayout(value);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void PerformControlLayout(System.Object target)
		{
			((System.Windows.Forms.Control)target).PerformLayout();
		}
		/// <summary>
		/// Ends an initialization block opened by BeginInit on the same component.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void EndComponentInit(System.Object target)
		{
			((System.ComponentModel.ISupportInitialize)target).EndInit();
		}
		/// <summary>
		/// Same body as ResumeControlLayout; either one ends a SuspendLayout block on the target.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void ResumeControlLayoutAgain(System.Object target, System.Boolean value)
		{
			((System.Windows.Forms.Control)target).ResumeLayout(value);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void PerformControlLayoutAgain(System.Object target)
		{
			((System.Windows.Forms.Control)target).PerformLayout();
		}

		#region Misc stuff
		/// <summary>
		/// Resizes and moves specific OptionsForm controls for DPI above 96, working only from
		/// baseline values it records in Init.
		/// </summary>
		private class DpiLayoutAdjuster : LayoutAdjusterBase
		{
			/// <summary>
			/// These baselines are read once in Init, and AdjustOnDpiChange adds its offsets to
			/// them, not to the controls' current values, so repeated adjustments without a new
			/// Init do not stack.
			/// </summary>
			private Int32 iwyControlHeight;
			private Int32 neControlHeight;
			/// <summary>
			/// Stored as object and cast to OptionsForm or LocalizableForm at each use, so the form
			/// passed to the constructor must be both.
			/// </summary>
			public Object ownerForm;
			private Int32 breControlHeight;
			private System.Drawing.Point ccControlLocation;
			private System.Drawing.Point tmControlLocation;
			private System.Drawing.Point xhControlLocation;
			private System.Drawing.Size txControlMaximumSize;
			public DpiLayoutAdjuster(OptionsForm form)
			{
				ownerForm = form;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			public override void Init(Form form = null)
			{
				// The base Init runs before the baselines are read.
				base.Init(form);
				iwyControlHeight = GetControlHeight(((OptionsForm)ownerForm).namePartList);
				neControlHeight = GetControlHeight(((OptionsForm)ownerForm).cacheSizeLabel);
				breControlHeight = GetControlHeight(((OptionsForm)ownerForm).bottomRightLabel);
				ccControlLocation = GetControlLocation(((OptionsForm)ownerForm).bottomLeftLabel);
				tmControlLocation = GetControlLocation(((OptionsForm)ownerForm).activateButton);
				xhControlLocation = GetControlLocation(((OptionsForm)ownerForm).browseFolderButton);
				// Only the maximum size of namePreviewLabel is kept; its height gets an offset
				// later while its width stays fixed.
				txControlMaximumSize = GetControlMaximumSize(((OptionsForm)ownerForm).namePreviewLabel);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public override void AdjustOnDpiChange()
			{
				// Only a value strictly above 96 counts as enlarged, so exactly 96 takes the
				// standard path.
				bool isTextSizeExtendedDpi = ((LocalizableForm)ownerForm).dpiX > 96f;
				// The list view is made scrollable when enlarged and non-scrollable otherwise, in
				// both branches.
				SetListViewScrollable(((OptionsForm)ownerForm).namePartList, isTextSizeExtendedDpi);
				if (!isTextSizeExtendedDpi)
				{
					// At standard DPI the heights, locations and maximum size are left untouched.
					return;
				}

				// Three heights and bottomLeftLabel's Y coordinate grow by 9, for example a stored
				// height of 120 becomes 129, while X coordinates never change.
				SetControlHeight(((OptionsForm)ownerForm).namePartList, iwyControlHeight + 9);
				SetControlHeight(((OptionsForm)ownerForm).cacheSizeLabel, neControlHeight + 9);
				SetControlHeight(((OptionsForm)ownerForm).bottomRightLabel, breControlHeight + 9);
				SetControlLocation(((OptionsForm)ownerForm).bottomLeftLabel, new System.Drawing.Point(ccControlLocation.X, ccControlLocation.Y + 9));
				// The two buttons move down by only 1 and 2; a stored location of (10, 50) for
				// activateButton becomes (10, 51).
				SetControlLocation(((OptionsForm)ownerForm).activateButton, new System.Drawing.Point(tmControlLocation.X, tmControlLocation.Y + 1));
				SetControlLocation(((OptionsForm)ownerForm).browseFolderButton, new System.Drawing.Point(xhControlLocation.X, xhControlLocation.Y + 2));
				// Only the height limit grows, by 4; a stored maximum of (300, 40) becomes (300,
				// 44).
				SetControlMaximumSize(((OptionsForm)ownerForm).namePreviewLabel, new System.Drawing.Size(txControlMaximumSize.Width, txControlMaximumSize.Height + 4));
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static System.Int32 GetControlHeight(System.Object target)
			{
				return ((System.Windows.Forms.Control)target).Height;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static System.Drawing.Point GetControlLocation(System.Object target)
			{
				return ((System.Windows.Forms.Control)target).Location;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static System.Drawing.Size GetControlMaximumSize(System.Object target)
			{
				return ((System.Windows.Forms.Control)target).MaximumSize;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static void SetListViewScrollable(System.Object target, System.Boolean value)
			{
				((System.Windows.Forms.ListView)target).Scrollable = value;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static void SetControlHeight(System.Object target, System.Int32 value)
			{
				((System.Windows.Forms.Control)target).Height = value;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static void SetControlLocation(System.Object target, System.Drawing.Point value)
			{
				((System.Windows.Forms.Control)target).Location = value;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static void SetControlMaximumSize(System.Object target, System.Drawing.Size value)
			{
				((System.Windows.Forms.Control)target).MaximumSize = value;
			}
		}

		/// <summary>
		/// With no explicit values, members number from 0 in declaration order, so reordering
		/// changes each member's number.
		/// </summary>
		private enum VideoSite
		{
			NicoVideo,
			DailyMotion
		}

		public enum LinkType
		{
			BuySubscription,
			InstallToolbar
		}

		/// <summary>
		/// Members are Numbering = 0 through ResolutionStandard = 5, following declaration order.
		/// </summary>
		public enum NamePart
		{
			Numbering,
			Title,
			DownloadDate,
			UploadDate,
			Author,
			ResolutionStandard
		}

		/// <summary>
		/// Takes the activation data and returns the resulting ActivationResult.
		/// </summary>
		public delegate ActivationResult PerformRegistrationDelegate(ActivationData data);
		/// <summary>
		/// Receives an ActivationResult and returns nothing.
		/// </summary>
		private delegate void ActivationCallback(ActivationResult res);
		/// <summary>
		/// Eight members, Premium = 0 through Accounts = 7, following declaration order.
		/// </summary>
		public enum TabType
		{
			Premium,
			General,
			Output,
			Filename,
			Tags,
			Advanced,
			Proxy,
			Accounts
		}
		#endregion
	}
}
