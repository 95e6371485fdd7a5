namespace DVDVideoSoft.AppFxApi
{
    public delegate void VoidStringDelegate(string s);
}
