namespace DVDVideoSoft.AppFxApi
{
    public delegate void VoidDoubleDelegate(double value);
}
