/*
 * Refreshes the options dialog when its culture changes or before its control values are set:
 * option lists are reloaded, layout is adjusted, and the file-name part list is rebuilt with
 * localized titles. SetCulture reads the current part order from the list items' Tag values and
 * passes it to ApplyNamePartOrder, which recreates the items as clones of template items.
 * SetCulture then copies check states from those templates. The ItemChecked handler stays detached
 * for the whole rebuild.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;

using DVDVideoSoft.AppFx;
using DVDVideoSoft.DialogForms;
using DVDVideoSoft.Utils;
using DVDVideoSoft.Controls;
using T = DVDVideoSoft;


namespace FreeAllDownload
{
	/// <summary>
	/// Summary description for OptionsForm.
	/// </summary>
	public partial class OptionsForm : OptionsFormBase
	{
        #region OnSetCulture

        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void SetCulture(string culture)
        {
            // The base class runs first; the separator, proxy, date, history, cookie and update
            // lists are then refilled with the new culture's text.
            base.SetCulture(culture);
            BuildSeparatorItems();
            FillSeparators();
            LoadProxyOptions();
            LoadDateFormat();
            LoadHistoryOptions();
            LoadCookiePolicies();
            LoadUpdateSettings();
            if (provider != null)
                SetupPurchaseLinks();
            this.infoLabel.Text = parent.Text;

            this.updateButton.AdjustSize();
            // Init is tried only once. The DPI adjustment runs only if Init succeeded, so a failed
            // Init skips it.
            if (!formHandler.Initialized)
                formHandler.Init(this);
            if (formHandler.Initialized)
                formHandler.AdjustOnDpiChange();

            // Any culture not starting with "en-US" passes true: "de-DE" gives true and "en-US"
            // gives false.
            LayoutOptionControls(!culture.StartsWith("en-US"));

            // The handler is detached so that OnItemChecked does not fire for each item that is
            // cleared, added or re-checked below.
            namePartList.ItemChecked -= new ItemCheckedEventHandler(OnItemChecked);
            // Builds a space-joined order from item Tags, so tags 0,1,4,5,2,3 give "0 1 4 5 2 3".
            // Items with a null Tag are skipped, and any count other than six makes
            // ApplyNamePartOrder use its default order.
            string order = "";
            foreach (ListViewItem item in namePartList.Items)
                if (item.Tag != null)
                    order += (!string.IsNullOrEmpty(order) ? " " : "") + (int)item.Tag;
            ApplyNamePartOrder(order);
            // Each rebuilt item takes its check state from the template item it was cloned from.
            foreach (ListViewItem item in namePartList.Items)
                switch ((NamePart)item.Tag)
                {
                    case NamePart.Numbering:
                        item.Checked = ListItemStartup.Checked; break;
                    case NamePart.ResolutionStandard:
                        item.Checked = ListItemOther.Checked; break;
                    case NamePart.DownloadDate:
                        item.Checked = DownloadDateItem.Checked; break;
                    case NamePart.UploadDate:
                        item.Checked = ListItemProxy.Checked; break;
                    case NamePart.Title:
                        item.Checked = ListItemDownloads.Checked; break;
                    case NamePart.Author:
                        item.Checked = AuthorItem.Checked; break;
                }
            namePartList.ItemChecked += new ItemCheckedEventHandler(OnItemChecked);
        }
        #endregion

        #region BeforeSetControlValues
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void BeforeSetControlValues()
        {
            logger.Debug("BeforeSetControlValues: begin");
            // Unlike SetCulture, this does not rebuild separator items or the date format, but it
            // does load the video site settings.
            FillSeparators();
            LoadProxyOptions();
            LoadHistoryOptions();
            LoadVideoSiteSettings();
            LoadCookiePolicies();
            LoadUpdateSettings();
            logger.Debug("BeforeSetControlValues: end");
        }
        #endregion

        #region ApplyNamePartOrder

        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void ApplyNamePartOrder(string value)
        {
            string[] parts = null;

            // BeginUpdate suspends redrawing until EndUpdate, so the cleared and refilled list
            // repaints once.
            namePartList.BeginUpdate();
            namePartList.Items.Clear();

            // RememberControlValues stores the order joined by ';', SetCulture passes it joined by ' '.
            parts = value.Split(new char[] { ' ', ';' }, StringSplitOptions.RemoveEmptyEntries);
            // For example, "2;0;1" has three parts, so the default order is used instead. A string
            // with six parts is accepted even if it repeats values.
            if (parts.Length != 6)
            {
                value = "0 1 4 5 2 3";
                parts = value.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            }

            foreach (string s in parts)
            {
                // A part that fails to parse is swallowed and skipped, so "0 x 1 2 3 4" yields
                // five items. A number with no matching case adds nothing, and a repeated number
                // adds a duplicate item.
                try
                {
                    int i = Int32.Parse(s);
                    switch ((NamePart)i)
                    {
                        case NamePart.Numbering:
                            // The template's Text is set to the localized title before cloning, so
                            // the template and its clone both carry the current culture's text.
                            ListItemStartup.Text = (string)GetNumberingColumnTitle();
                            namePartList.Items.Add(ListItemStartup.Clone() as ListViewItem);
                            break;
                        case NamePart.ResolutionStandard:
                            ListItemOther.Text = (string)GetResolutionColumnTitle();
                            namePartList.Items.Add(ListItemOther.Clone() as ListViewItem);
                            break;
                        case NamePart.DownloadDate:
                            DownloadDateItem.Text = (string)GetDownloadDateColumnTitle();
                            namePartList.Items.Add(DownloadDateItem.Clone() as ListViewItem);
                            break;
                        case NamePart.UploadDate:
                            ListItemProxy.Text = (string)GetUploadDateColumnTitle();
                            namePartList.Items.Add(ListItemProxy.Clone() as ListViewItem);
                            break;
                        case NamePart.Title:
                            ListItemDownloads.Text = (string)GetOriginalTitleColumnTitle();
                            namePartList.Items.Add(ListItemDownloads.Clone() as ListViewItem);
                            break;
                        case NamePart.Author:
                            AuthorItem.Text = (string)GetAuthorColumnTitle();
                            namePartList.Items.Add(AuthorItem.Clone() as ListViewItem);
                            break;
                    }
                }
                catch (Exception)
                {
                }
            }

            namePartList.EndUpdate();
		}

        #endregion ApplyNamePartOrder
	}

}
