namespace DVDVideoSoft.YouTubeResources.Properties
{
    /// <summary>
    /// Marks the assembly that holds the resource set
    /// DVDVideoSoft.YouTubeResources.Properties.Resources (the downloaders' pictures, read by
    /// name with a ResourceManager).
    /// </summary>
    internal class Resources
    {
    }
}
