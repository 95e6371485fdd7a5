using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DVDVideoSoft.AppFx;
using DVDVideoSoft.AppFxApi;
using DVDVideoSoft.Utils;

namespace DVDVideoSoft.DialogForms
{
    /// <summary>
    /// Base of a program's options dialog. ShowModal loads the settings from the provider into
    /// the controls (BeforeSetControlValues, then DoSetControlValues), shows the dialog, and
    /// stores them back after OK (RememberControlValues) or calls OnFormClosedByCancel. The
    /// language combo lists the program's languages; choosing one raises CultureChanged. The log
    /// level combo lists the logging levels 1 (fewest messages) and up.
    /// </summary>
    public class OptionsFormBase : LocalizableForm
    {
        private static readonly string[] logLevelNames = { "Error", "Warning", "Info", "Debug", "Trace" };

        protected Form parent;
        protected PropsProvider provider;

        private readonly List<string> languages = new List<string>();
        private bool loadingValues;

        /// <summary>
        /// Raised with the culture name the user chose in the language combo.
        /// </summary>
        public event VoidStringDelegate CultureChanged;

        public event EventHandler CheckUpdatesClicked;

        public OptionsFormBase(Form parent)
        {
            this.parent = parent;
        }

        /// <summary>
        /// Fills the language combo; called once the controls exist.
        /// </summary>
        protected void Init()
        {
            ComboBox combo = GetLanguageCombo();
            if (combo == null)
                return;
            languages.Clear();
            combo.Items.Clear();
            foreach (string culture in LocalizationManager.GetAvailableLanguages((Assembly)null))
            {
                languages.Add(culture);
                combo.Items.Add(LocaleUtils.GetLanguageNameNoCountry(culture));
            }
            combo.SelectedIndexChanged += OnLanguageSelected;
        }

        public DialogResult ShowModal(PropsProvider provider)
        {
            this.provider = provider;
            SetControlValues();
            DialogResult result = ShowDialog(parent);
            if (result == DialogResult.OK)
                RememberControlValues();
            else
                OnFormClosedByCancel();
            return result;
        }

        /// <summary>
        /// Loads the settings into the controls and selects the current language.
        /// </summary>
        protected void SetControlValues()
        {
            loadingValues = true;
            try
            {
                BeforeSetControlValues();
                ComboBox combo = GetLanguageCombo();
                if (combo != null)
                    combo.SelectedIndex = languages.IndexOf(Thread.CurrentThread.CurrentUICulture.Name);
                DoSetControlValues();
            }
            finally
            {
                loadingValues = false;
            }
        }

        public virtual void BeforeSetControlValues()
        {
        }

        protected virtual void DoSetControlValues()
        {
        }

        public virtual void RememberControlValues()
        {
        }

        public virtual void OnFormClosedByCancel()
        {
        }

        protected virtual ComboBox GetLanguageCombo()
        {
            return null;
        }

        protected virtual ComboBox GetLogLevelCombo()
        {
            return null;
        }

        private void OnLanguageSelected(object sender, EventArgs e)
        {
            int index = GetLanguageCombo().SelectedIndex;
            if (loadingValues || index < 0 || index >= languages.Count)
                return;
            if (languages[index] == Thread.CurrentThread.CurrentUICulture.Name)
                return;
            VoidStringDelegate handler = CultureChanged;
            if (handler != null)
                handler(languages[index]);
        }

        protected void OnCheckUpdatesClick()
        {
            EventHandler handler = CheckUpdatesClicked;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// The names of the logging levels, for the log level combo.
        /// </summary>
        protected object[] GetLogginLevels()
        {
            return logLevelNames;
        }

        /// <summary>
        /// The combo position of a logging level; levels out of range select the nearest end.
        /// </summary>
        protected int GetComboIndexByLogLevel(int level)
        {
            return Math.Max(0, Math.Min(logLevelNames.Length - 1, level - 1));
        }

        /// <summary>
        /// The logging level selected in the log level combo; 0 (off) when none is selected.
        /// </summary>
        protected int GetLogLevelFromCombo()
        {
            ComboBox combo = GetLogLevelCombo();
            return combo == null ? 0 : combo.SelectedIndex + 1;
        }
    }
}
