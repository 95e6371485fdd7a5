namespace DVDVideoSoft.Utils
{
    /// <summary>
    /// A list entry made of rows of type TRow, carrying the object it stands for.
    /// </summary>
    public class CustomListItem<TRow>
    {
        public object Object { get; set; }
    }

    /// <summary>
    /// One row of a CustomListItem.
    /// </summary>
    public class CustomListItemRow
    {
    }
}
