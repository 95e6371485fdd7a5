namespace DVDVideoSoft.AppFxApi
{
    /// <summary>
    /// Names shared by the framework, the programs and their extenders: stored preference names,
    /// extender actions and operating-system constants.
    /// </summary>
    public static class Defs
    {
        /// <summary>Marks a preset as a video conversion preset in its name.</summary>
        public const string VIDEO_CONVERSION_PRESET_PREFIX = "Video ";

        /// <summary>Preference names of a program; ToString() is the stored key.</summary>
        public enum PN
        {
            AccelerateEncoding,
            AddArtwork,
            AppId,
            AppPath,
            AppTitle,
            AppTitleWithVersion,
            AutoCompleteTags,
            AutoNumberTracks,
            AutoPasteUrl,
            AutoStart,
            Cancel,
            CheckForUpdatesIndex,
            CheckTranscoderAvailability,
            CheckUpdateResult,
            CreateITunesPlaylist,
            CreateM3UPlaylist,
            DefaultComment,
            DesiredVideoQuality,
            DontShowSubscriptionExpiredMsg,
            EnableM3UOption,
            EnableSounds,
            ExpiryDate,
            ForbidAccelerateEncodingOption,
            ForbidITunesOption,
            FormSize,
            IncludeDownloadDate,
            IncludeOriginalFileName,
            IncludeUploadDate,
            IsActivated,
            LastCategoryIndex,
            LastPresetIndex,
            LogLevel,
            Logger,
            NamePostfix,
            NamePrefix,
            OutputFolder,
            ProgramTerminatedUnexpectedly,
            ProxyAddress,
            ProxyPassword,
            ProxyPort,
            ProxyUserName,
            RecentlyActivated,
            SaveOriginalFiles,
            SeparatorIndex,
            ShutDown,
            SystemProxyAddress,
            SystemProxyPassword,
            SystemProxyPort,
            SystemProxyUserName,
            TagsEditingEnabled,
            TranscoderAvailability,
            TranscoderAvailableType,
            WriteCurrentYearToTags
        }

        /// <summary>Preference names shared by all the maker's programs (kept in the common key).</summary>
        public enum CommonPN
        {
            CookiePolicy,
            UseCookies,
            UseProxy
        }

        /// <summary>Actions a program asks its extender to perform.</summary>
        public enum ACT
        {
            ModifyForm,
            OnAllItemsComplete,
            OnCultureChanged,
            OnMainAction,
            OnPresetChanged,
            OnShown,
            UpdateSize
        }

        /// <summary>Operating-system constants.</summary>
        public static class OSPN
        {
            /// <summary>
            /// Separates the arguments a second instance hands on to the running one; the sender
            /// (ApplicationStarter) appends the same text after each argument.
            /// </summary>
            public static readonly string ArgumentSeparator = global::Localization.PayloadLoader.DecryptText(47894);
        }
    }
}
