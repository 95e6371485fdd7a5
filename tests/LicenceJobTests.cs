/*
 * Drives a premium activation with a made-up key from the main window's options dialog, while a UI
 * timer closes the refusal message box and records its caption. Once the reply arrives, the test
 * checks that nothing turned paid: Main's flag, the provider's activation setting, the single
 * download slot, the absent subscription file and the still-offered premium menu item.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using DVDVideoSoft.Resources;
using DVDVideoSoft.SubscriptionMgr2;
using DVDVideoSoft.Utils;
using Xunit;

namespace FreeAllDownload.Tests
{
    public class LicenceJobTests
    {
        /// <summary>
        /// Options > Premium: a typed key and Activate run the dialog's worker, which asks Main's
        /// ActivateSubscription and the subscription manager; the refusal is shown to the user and
        /// the program stays unpaid.
        /// </summary>
        [Fact]
        public void ActivationIsRefusedAndTheProgramStaysUnpaid()
        {
            TestProgram.ResetState();
            Main main = TestProgram.OpenMainWindow();
            var shown = new List<string>();
            // The refusal comes as a modal message box; this closes it and notes its caption.
            var closer = new Timer { Interval = 100 };
            closer.Tick += delegate
            {
                foreach (Form form in Application.OpenForms)
                {
                    // Skipping the main window and non-modal forms leaves only the dialog;
                    // returning right after closing it stops the enumeration of OpenForms.
                    if (form != main && form.Visible && form.Modal)
                    {
                        shown.Add(form.Text);
                        form.DialogResult = DialogResult.OK;
                        form.Close();
                        return;
                    }
                }
            };
            closer.Start();
            try
            {
                OptionsForm options = (OptionsForm)TestProgram.Call(main, "GetOptionsForm");
                TestProgram.Field<TextBox>(options, "activationKeyBox").Text = "ABCDE-12345-FGHIJ-67890";
                TestProgram.Call(options, "OnActivateClick", TestProgram.Field<Button>(options, "activateButton"), EventArgs.Empty);

                // Polls for up to 15000 ms until a caption was recorded and the dialog's
                // activationFailed field reads false.
                Assert.True(TestProgram.PumpUntil(() => shown.Count > 0 && !TestProgram.Field<bool>(options, "activationFailed"), 15000), "no answer to the activation");
                Assert.Equal(new[] { CommonData.PremiumMembership }, shown);

                var provider = (PropsProvider)TestProgram.Call(main, "GetProvider");
                Assert.False(TestProgram.Field<bool>(main, "m_bActivated"));
                Assert.False(provider.getBool(DVDVideoSoft.AppFxApi.Defs.PN.IsActivated.ToString()));
                Assert.Equal(1, (int)TestProgram.Call(main, "GetContentDownloadSlots"));
                Assert.False(File.Exists(Path.Combine(FileUtils.GetDvsPath(FileUtils.DvsFolderType.AppData), SubscriptionHelper.NewSubscriptionFileName)));
                TestProgram.Call(main, "UpdateMenuItemStates", main, EventArgs.Empty);
                Assert.True(TestProgram.Field<ToolStripItem>(main, "premiumMenuItem").Available);
            }
            finally
            {
                // Stopping the timer first keeps it from closing dialogs once the window is gone.
                closer.Stop();
                main.Close();
            }
        }
    }
}
