namespace DVDVideoSoft.Utils
{
    /// <summary>
    /// Made over a PropsProvider before the options dialog opens; nothing reads from it.
    /// </summary>
    public class PropsBuffer
    {
        public PropsBuffer(PropsProvider provider)
        {
        }
    }
}
