namespace DVDVideoSoft.DialogForms
{
    /// <summary>
    /// The separators that can join the parts of an output file name.
    /// </summary>
    public static class StringResourcesBase
    {
        public const string Underline = "_";
        public const string Dot = ".";
        public const string Comma = ",";
        public const string Dash = "-";
        public const string Space = " ";
        public const string None = "";
    }
}
