/*
 * Fills a grid with one row per ConversionInfo in ShowModal and keeps that list in infos, so that
 * row i always belongs to infos[i]. While the dialog is open, the "Auto tags" button raises
 * AutoTagsClicked without closing it, and Update writes found tags into the matching row. On OK,
 * ShowModal copies the cells back into the same objects and the check boxes into the state object.
 * The column order set in the constructor is the cell index order that ShowModal and Update rely
 * on.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DVDVideoSoft.AppFxApi;
using DVDVideoSoft.Utils;

namespace DVDVideoSoft.AppFx
{
    /// <summary>
    /// The tag editor: one row per file with its title, artist, album, genre, track number, year
    /// and comment, the options for filling tags in automatically and whether to attach artwork.
    /// "Auto tags" asks the owner (AutoTagsClicked) to look the tags up; the owner shows what it
    /// found with Update.
    /// </summary>
    public class TagsFormAdvanced : LocalizableForm
    {
        private readonly DataGridView grid;
        private readonly CheckBox autoNumberCheck;
        private readonly CheckBox useTitleCheck;
        private readonly CheckBox useYearCheck;
        private readonly CheckBox attachPictureCheck;
        private readonly Button autoTagsButton;
        /// <summary>
        /// Starts empty so that an Update call before ShowModal finds no row and does nothing.
        /// </summary>
        private IList<ConversionInfo> infos = new List<ConversionInfo>();

        public event VoidDelegate AutoTagsClicked;

        public TagsFormAdvanced()
        {
            FormBorderStyle = FormBorderStyle.Sizable;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(720, 380);
            MinimumSize = new Size(420, 300);
            Text = "Tags";

            grid = new DataGridView();
            grid.AllowUserToAddRows = false;
            grid.AllowUserToDeleteRows = false;
            grid.RowHeadersVisible = false;
            grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            grid.Columns.Add("Title", "Title");
            grid.Columns.Add("Artist", "Artist");
            grid.Columns.Add("Album", "Album");
            grid.Columns.Add("Genre", "Genre");
            grid.Columns.Add("Track", "Track");
            grid.Columns.Add("Year", "Year");
            grid.Columns.Add("Comment", "Comment");
            // Columns fill the width by weight against the default of 100, so Title takes twice a
            // usual column's share, Track 40% and Year half.
            grid.Columns[0].FillWeight = 200;
            grid.Columns[4].FillWeight = 40;
            grid.Columns[5].FillWeight = 50;
            grid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            grid.SetBounds(12, 12, 696, 236);
            Controls.Add(grid);

            autoNumberCheck = AddCheck("Number tracks automatically", 256);
            useTitleCheck = AddCheck("Use the video title", 278);
            useYearCheck = AddCheck("Use the current year", 300);
            attachPictureCheck = AddCheck("Attach artwork", 322);

            // DialogResult.None keeps the modal dialog open when clicked, so found tags can be
            // shown in the grid before OK or Cancel.
            autoTagsButton = AddButton("Auto tags", DialogResult.None, 12, 347, 90);
            autoTagsButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            autoTagsButton.Click += delegate
            {
                // Copying the event to a local before the null test keeps a handler removed in
                // between from being called on null.
                VoidDelegate handler = AutoTagsClicked;
                if (handler != null)
                    handler();
            };

            Button ok = AddButton("OK", DialogResult.OK, 546, 347);
            ok.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            AcceptButton = ok;
            Button cancel = AddButton("Cancel", DialogResult.Cancel, 633, 347);
            cancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            CancelButton = cancel;
        }

        private CheckBox AddCheck(string text, int top)
        {
            CheckBox check = new CheckBox();
            check.Text = text;
            check.AutoSize = true;
            // Anchored to the bottom so the check boxes stay under the grid as the window is
            // resized.
            check.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            check.Location = new Point(12, top);
            Controls.Add(check);
            return check;
        }

        /// <summary>
        /// Edits the tags of infos. On OK the edited values are written back into infos and the
        /// options into state (initialState itself when one is given); returns whether OK was
        /// pressed. allowAutoTags shows the "Auto tags" button.
        /// </summary>
        public bool ShowModal(IWin32Window owner, IList<ConversionInfo> infos, out TagsFormStateData state, TagsFormStateData initialState, bool allowAutoTags)
        {
            this.infos = infos;
            grid.Rows.Clear();
            foreach (ConversionInfo info in infos)
                grid.Rows.Add(info.Title, info.Artist, info.Album, info.Genre, info.Track, info.Year, info.Comment);
            if (initialState != null)
            {
                autoNumberCheck.Checked = initialState.AutoNumberTracks;
                useTitleCheck.Checked = initialState.UseTitle;
                useYearCheck.Checked = initialState.UseYear;
            }
            // Only the first file's flag is shown, but on OK the box's value is written to every
            // file; an empty list leaves it unchecked.
            attachPictureCheck.Checked = infos.Count > 0 && infos[0].AttachPicture;
            autoTagsButton.Visible = allowAutoTags;

            // The out parameter must be set on the Cancel path too, where the caller gets
            // initialState back unchanged, null included.
            state = initialState;
            if (ShowDialog(owner) != DialogResult.OK)
                return false;

            // Commits a cell still being edited when OK is pressed; without this, its new text
            // would not be in Value.
            grid.EndEdit();
            // Bounded by both counts so a list that changed size during the dialog cannot index
            // past either one.
            for (int i = 0; i < infos.Count && i < grid.Rows.Count; i++)
            {
                DataGridViewCellCollection cells = grid.Rows[i].Cells;
                infos[i].Title = Convert.ToString(cells[0].Value);
                infos[i].Artist = Convert.ToString(cells[1].Value);
                infos[i].Album = Convert.ToString(cells[2].Value);
                infos[i].Genre = Convert.ToString(cells[3].Value);
                int track;
                // Text that is not a whole number keeps the file's old track: "7" sets 7, while ""
                // or "7a" leaves it as it was.
                if (int.TryParse(Convert.ToString(cells[4].Value), out track))
                    infos[i].Track = track;
                infos[i].Year = Convert.ToString(cells[5].Value);
                infos[i].Comment = Convert.ToString(cells[6].Value);
                infos[i].AttachPicture = attachPictureCheck.Checked;
            }
            // A new state is created only when none was given; otherwise the options are written
            // into the caller's own object.
            if (state == null)
                state = new TagsFormStateData();
            state.AutoNumberTracks = autoNumberCheck.Checked;
            state.UseTitle = useTitleCheck.Checked;
            state.UseYear = useYearCheck.Checked;
            return true;
        }

        /// <summary>
        /// Shows the tags found for one of the files being edited in its row.
        /// </summary>
        public void Update(TagsInfo tags)
        {
            // The row is found by object identity, not by equal values, so tags must be one of the
            // objects passed to ShowModal; if it appears twice, the last row wins.
            int index = -1;
            for (int i = 0; i < infos.Count; i++)
                if (ReferenceEquals(infos[i], tags))
                    index = i;
            // Tags for a file not in the list, or a row that no longer exists, are ignored.
            if (index < 0 || index >= grid.Rows.Count)
                return;
            DataGridViewCellCollection cells = grid.Rows[index].Cells;
            cells[0].Value = tags.Title;
            cells[1].Value = tags.Artist;
            cells[2].Value = tags.Album;
            cells[3].Value = tags.Genre;
            cells[4].Value = tags.Track;
            cells[5].Value = tags.Year;
            cells[6].Value = tags.Comment;
        }
    }
}
