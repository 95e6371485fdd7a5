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
        private const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

        private static T Get<T>(object o, string field)
        {
            for (System.Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(field, Any | BindingFlags.DeclaredOnly);
                if (f != null)
                    return (T)f.GetValue(o);
            }
            return default(T);
        }

        private static object Call(object o, System.Type type, string method, params object[] args)
        {
            return type.GetMethod(method, Any).Invoke(o, args);
        }

        /// <summary>
        /// The options dialog the way Main's Options item gets it, loaded from the main window's
        /// settings as ShowModal does before showing it. Showing it stops in Load at hidden values:
        /// the example label's width (a designer resource under DecryptText(56234)) and the empty
        /// quality list (its file is named by DecryptText(4808), its names by the resource set
        /// DecryptText(48948)). The label's designed width is given here in place of its resource.
        /// </summary>
        private static OptionsForm LoadOptions(Main main)
        {
            OptionsForm options = (OptionsForm)Call(main, typeof(Main), "GetOptionsForm");
            Get<Label>(options, "languageLabel").MaximumSize = new Size(400, 0);
            typeof(OptionsFormBase).GetField("provider", Any).SetValue(options, main.GetProvider());
            Call(options, typeof(OptionsFormBase), "SetControlValues");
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
                Assert.Equal(0, Get<NumericUpDown>(options, "maxItemsUpDown").Value);
                ListView parts = Get<ListView>(options, "fileList");
                // Numbering and author on; the author moved up one place (above the title).
                parts.Items.Cast<ListViewItem>().Single(i => (int)i.Tag == 0).Checked = true;
                ListViewItem author = parts.Items.Cast<ListViewItem>().Single(i => (int)i.Tag == 4);
                author.Checked = true;
                author.Selected = true;
                Call(options, typeof(OptionsForm), "OnMoveItemsDownClick", null, null);
                Get<TextBox>(options, "pathBox").Text = "pre";
                Get<TextBox>(options, "searchBox").Text = "post";
                Get<ComboBox>(options, "namedValueCombo").SelectedIndex = 3;
                Get<NumericUpDown>(options, "accelerationConnectionsBox").Value = 5;
                Get<NumericUpDown>(options, "maxItemsUpDown").Value = 100;
                Get<ComboBox>(options, "logLevelCombo").SelectedIndex = 2;
                Get<ComboBox>(options, "fontCombo").SelectedIndex = 1;
                Assert.Equal("pre-#-@-Title-post", options.MakeName("Title", true));

                // OK (ShowModal stores the controls), then the program is closed, which writes the
                // settings, and started again.
                options.RememberControlValues();
                main.Close();
                main = TestProgram.OpenMainWindow();
                options = LoadOptions(main);

                parts = Get<ListView>(options, "fileList");
                Assert.Equal(new[] { 0, 4, 1, 5, 2, 3 }, parts.Items.Cast<ListViewItem>().Select(i => (int)i.Tag));
                Assert.Equal(new[] { 0, 4, 1 }, parts.Items.Cast<ListViewItem>().Where(i => i.Checked).Select(i => (int)i.Tag));
                Assert.Equal("pre-#-@-Title-post", options.MakeName("Title", true));
                Assert.Equal(5, Get<NumericUpDown>(options, "accelerationConnectionsBox").Value);
                Assert.Equal(100, Get<NumericUpDown>(options, "maxItemsUpDown").Value);
                Assert.Equal(1, Get<ComboBox>(options, "fontCombo").SelectedIndex);
                Assert.Equal(2, Get<ComboBox>(options, "logLevelCombo").SelectedIndex);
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
