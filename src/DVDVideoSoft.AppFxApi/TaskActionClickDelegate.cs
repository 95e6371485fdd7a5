namespace DVDVideoSoft.AppFxApi
{
    public delegate void TaskActionClickDelegate(DVDVideoSoft.Utils.DliItem item, ulong id);
}
