namespace DVDVideoSoft.Utils
{
    /// <summary>
    /// Writes tags (and the picture, when AttachPicture is set) into media files.
    /// </summary>
    public interface IMediaTagsWriter
    {
        /// <summary>Prepares the writer; installFolder is the program's folder.</summary>
        void Init(string installFolder);

        /// <summary>True once Init has succeeded.</summary>
        bool Initialized { get; }

        void Write(string fileName, ConversionInfo info);
    }
}
