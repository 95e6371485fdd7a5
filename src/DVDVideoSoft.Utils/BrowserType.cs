namespace DVDVideoSoft.Utils
{
    /// <summary>A web browser the program works with; NoValue when none is known.</summary>
    public enum BrowserType { NoValue, IEBrowser, Firefox, Chrome }
}
