using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using DVDVideoSoft.Resources;
using DVDVideoSoft.SubscriptionMgr2;
using DVDVideoSoft.Utils;
using Xunit;

namespace FreeAllDownload.Tests
{
    public class LicenceJobTests
    {
        private const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

        private static object Field(object o, string name)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, Any | BindingFlags.DeclaredOnly);
                if (f != null)
                    return f.GetValue(o);
            }
            throw new MissingFieldException(name);
        }

        private static object Call(object o, string name, params object[] args)
        {
            return o.GetType().GetMethod(name, Any, null, Array.ConvertAll(args, a => a.GetType()), null).Invoke(o, args);
        }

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
                OptionsForm options = (OptionsForm)Call(main, "GetOptionsForm");
                ((TextBox)Field(options, "activationKeyBox")).Text = "ABCDE-12345-FGHIJ-67890";
                Call(options, "OnActivateClick", Field(options, "activateButton"), EventArgs.Empty);

                Assert.True(TestProgram.PumpUntil(() => shown.Count > 0 && !(bool)Field(options, "activationFailed"), 15000), "no answer to the activation");
                Assert.Equal(new[] { CommonData.PremiumMembership }, shown);

                var provider = (PropsProvider)Call(main, "GetProvider");
                Assert.False((bool)Field(main, "m_bActivated"));
                Assert.False(provider.getBool(DVDVideoSoft.AppFxApi.Defs.PN.IsActivated.ToString()));
                Assert.Equal(1, (int)Call(main, "GetContentDownloadSlots"));
                Assert.False(File.Exists(Path.Combine(FileUtils.GetDvsPath(FileUtils.DvsFolderType.AppData), SubscriptionHelper.NewSubscriptionFileName)));
                Call(main, "UpdateMenuItemStates", main, EventArgs.Empty);
                Assert.True(((ToolStripItem)Field(main, "premiumMenuItem")).Available);
            }
            finally
            {
                closer.Stop();
                main.Close();
            }
        }
    }
}
