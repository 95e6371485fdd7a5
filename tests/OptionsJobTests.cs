using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DVDVideoSoft.AppFx;
using DVDVideoSoft.DialogForms;
using DVDVideoSoft.Utils;
using Xunit;

namespace FreeAllDownload.Tests
{
    public class OptionsJobTests
    {
        /// <summary>
        /// The options dialog the way Main's Options item gets it, loaded from the main window's
        /// settings as ShowModal does before showing it. Showing it stops in Load at hidden values:
        /// the example label's width (a designer resource under DecryptText(56234)) and the empty
        /// quality list (its file is named by DecryptText(4808), its names by the resource set
        /// DecryptText(48948)). The label's designed width is given here in place of its resource.
        /// </summary>
        private static OptionsForm LoadOptions(Main main)
        {
            OptionsForm options = (OptionsForm)TestProgram.Call(main, "GetOptionsForm");
            TestProgram.Field<Label>(options, "namePreviewLabel").MaximumSize = new Size(400, 0);
            typeof(OptionsFormBase).GetField("provider", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(options, main.GetProvider());
            TestProgram.Call(options, "SetControlValues");
            return options;
        }

        [Fact]
        public void ChangedOptionsAreSavedOnOkAndLoadedAfterARestart()
        {
            TestProgram.ResetState();
            int logLevel = Logger.LogLevel;
            Main main = TestProgram.OpenMainWindow();
            try
            {
                OptionsForm options = LoadOptions(main);
                // Loading goes on to the end: the speed limit shows the stored "no limit".
                Assert.Equal(0, TestProgram.Field<NumericUpDown>(options, "maxSpeedUpDown").Value);
                ListView parts = TestProgram.Field<ListView>(options, "namePartList");
                // Numbering and author on; the author moved up one place (above the title).
                parts.Items.Cast<ListViewItem>().Single(i => (int)i.Tag == 0).Checked = true;
                ListViewItem author = parts.Items.Cast<ListViewItem>().Single(i => (int)i.Tag == 4);
                author.Checked = true;
                author.Selected = true;
                TestProgram.Call(options, "OnMoveItemsUpClick", null, null);
                TestProgram.Field<TextBox>(options, "namePrefixBox").Text = "pre";
                TestProgram.Field<TextBox>(options, "nameSuffixBox").Text = "post";
                TestProgram.Field<ComboBox>(options, "separatorCombo").SelectedIndex = 3;
                TestProgram.Field<NumericUpDown>(options, "accelerationConnectionsBox").Value = 5;
                TestProgram.Field<NumericUpDown>(options, "maxSpeedUpDown").Value = 100;
                TestProgram.Field<ComboBox>(options, "logLevelCombo").SelectedIndex = 2;
                TestProgram.Field<ComboBox>(options, "cookiePolicyCombo").SelectedIndex = 1;
                Assert.Equal("pre-#-@-Title-post", options.MakeName("Title", true));

                // OK (ShowModal stores the controls), then the program is closed, which writes the
                // settings, and started again.
                options.RememberControlValues();
                main.Close();
                main = TestProgram.OpenMainWindow();
                options = LoadOptions(main);

                parts = TestProgram.Field<ListView>(options, "namePartList");
                Assert.Equal(new[] { 0, 4, 1, 5, 2, 3 }, parts.Items.Cast<ListViewItem>().Select(i => (int)i.Tag));
                Assert.Equal(new[] { 0, 4, 1 }, parts.Items.Cast<ListViewItem>().Where(i => i.Checked).Select(i => (int)i.Tag));
                Assert.Equal("pre-#-@-Title-post", options.MakeName("Title", true));
                Assert.Equal(5, TestProgram.Field<NumericUpDown>(options, "accelerationConnectionsBox").Value);
                Assert.Equal(100, TestProgram.Field<NumericUpDown>(options, "maxSpeedUpDown").Value);
                Assert.Equal(1, TestProgram.Field<ComboBox>(options, "cookiePolicyCombo").SelectedIndex);
                Assert.Equal(2, TestProgram.Field<ComboBox>(options, "logLevelCombo").SelectedIndex);
                Assert.Equal(3, Logger.LogLevel);
            }
            finally
            {
                main.Close();
                Logger.LogLevel = logLevel;
                TestProgram.ResetState();
            }
        }
    }
}
