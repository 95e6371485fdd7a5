namespace DVDVideoSoft.AppFxApi
{
    public delegate void VoidDelegate();
}
