using System;

namespace DVDVideoSoft.Utils
{
    /// <summary>
    /// Tells which field of a DliItem has changed.
    /// </summary>
    public class FieldUpdatedEventArgs : EventArgs
    {
        public FieldUpdatedEventArgs(DliItem.FieldType fieldType)
        {
            FieldType = fieldType;
        }

        public DliItem.FieldType FieldType { get; private set; }
    }
}
