namespace DVDVideoSoft.Utils
{
    /// <summary>
    /// A combo box entry: a value and the text shown for it.
    /// </summary>
    public class ComboBoxItem<T>
    {
        private readonly string text;

        public ComboBoxItem(T value, string text)
        {
            Value = value;
            this.text = text;
        }

        public T Value { get; set; }

        public override string ToString()
        {
            return text;
        }
    }
}
