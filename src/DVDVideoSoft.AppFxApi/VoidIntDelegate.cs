namespace DVDVideoSoft.AppFxApi
{
    public delegate void VoidIntDelegate(int value);
}
