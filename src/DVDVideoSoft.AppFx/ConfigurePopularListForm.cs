/*
 * Shows the popular-list entries in a two-column list (title, URL), with each row keeping its
 * PopularListItem in Tag, and lets the user move one selected row up or down, remove selected
 * rows, or raise ResetToDefaultClick. ShowModal fills the rows through UpdatePopularList, runs the
 * dialog, and after OK rebuilds the result from the rows' Tags in their current order. The Default
 * button never changes the rows itself; they change only if a handler calls UpdatePopularList
 * while the dialog is open.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using DVDVideoSoft.AppFxApi;
using DVDVideoSoft.Utils;

namespace DVDVideoSoft.AppFx
{
    /// <summary>
    /// Lets the user reorder and remove the entries of the popular list, or ask for the default
    /// list back (ResetToDefaultClick; the owner answers with UpdatePopularList).
    /// </summary>
    public class ConfigurePopularListForm : LocalizableForm
    {
        private readonly Form owner;
        private readonly ListView list;

        public event VoidDelegate ResetToDefaultClick;

        public ConfigurePopularListForm(Form owner)
        {
            this.owner = owner;
            SetUpDialog(FormStartPosition.CenterParent, 480, 300);

            list = new ListView();
            list.View = View.Details;
            list.FullRowSelect = true;
            list.HideSelection = false;
            list.HeaderStyle = ColumnHeaderStyle.None;
            list.Columns.Add("", 180);
            list.Columns.Add("", 270);
            list.SetBounds(12, 12, 370, 276);
            Controls.Add(list);

            // These buttons use DialogResult.None, so clicking them leaves the modal dialog open.
            AddButton("Up", DialogResult.None, 393, 12).Click += delegate { MoveSelected(-1); };
            AddButton("Down", DialogResult.None, 393, 41).Click += delegate { MoveSelected(1); };
            AddButton("Remove", DialogResult.None, 393, 70).Click += delegate
            {
                foreach (ListViewItem item in list.SelectedItems)
                    list.Items.Remove(item);
            };
            // The handler is copied to a local before the null check; with no handler, Default
            // does nothing.
            AddButton("Default", DialogResult.None, 393, 99).Click += delegate
            {
                VoidDelegate handler = ResetToDefaultClick;
                if (handler != null)
                    handler();
            };

            // OK and Cancel close the dialog with their results, and Enter and Esc trigger them.
            AcceptButton = AddButton("OK", DialogResult.OK, 393, 236);
            CancelButton = AddButton("Cancel", DialogResult.Cancel, 393, 265);
        }

        private void MoveSelected(int offset)
        {
            // Up and Down act only when exactly one row is selected; with none or several
            // selected, they do nothing.
            if (list.SelectedItems.Count != 1)
                return;
            ListViewItem item = list.SelectedItems[0];
            int index = item.Index + offset;
            // A move past either end is ignored: the top row with -1 gives -1, and the bottom row
            // with +1 gives Items.Count.
            if (index < 0 || index >= list.Items.Count)
                return;
            // The target index is computed before the removal. With rows A, B, C and B selected,
            // Down gives index 2; after the removal the rows are A, C, and inserting at 2 gives A,
            // C, B.
            list.Items.Remove(item);
            list.Items.Insert(index, item);
            // The row is selected again so that repeated clicks keep moving the same row.
            item.Selected = true;
        }

        /// <summary>
        /// Shows these entries; the result is the edited list after OK, the given list after
        /// Cancel.
        /// </summary>
        public IList<MediaFormatHelper.PopularListItem> ShowModal(IList<MediaFormatHelper.PopularListItem> items)
        {
            UpdatePopularList(items);
            // Any result other than OK, such as Cancel or closing the window, returns the caller's
            // own list object.
            if (ShowDialog(owner) != DialogResult.OK)
                return items;
            List<MediaFormatHelper.PopularListItem> result = new List<MediaFormatHelper.PopularListItem>();
            // Rows are read in display order, so moves and removals show in the result.
            foreach (ListViewItem item in list.Items)
                result.Add((MediaFormatHelper.PopularListItem)item.Tag);
            return result;
        }

        /// <summary>
        /// Replaces the entries shown.
        /// </summary>
        public void UpdatePopularList(IList<MediaFormatHelper.PopularListItem> items)
        {
            list.Items.Clear();
            // With null, the rows stay cleared and the list is empty.
            if (items == null)
                return;
            foreach (MediaFormatHelper.PopularListItem popular in items)
            {
                ListViewItem item = new ListViewItem(new string[] { popular.Title, popular.Url });
                item.Tag = popular;
                list.Items.Add(item);
            }
        }
    }
}
