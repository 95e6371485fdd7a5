namespace DVDVideoSoft.AppFxApi
{
    public delegate void TagsClickDelegate(System.Collections.Generic.IList<DVDVideoSoft.Utils.DliItem> items);
}
