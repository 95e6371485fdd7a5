using System.IO;
using Core;
using DVDVideoSoft.AppFxApi;
using DVDVideoSoft.Utils;
using Xunit;

namespace FreeAllDownload.Tests
{
    public class OutputFileNameTests
    {
        [Fact]
        public void ExistingFileGetsAnIndexUnlessOverwrittenOrSkipped()
        {
            TestProgram.ResetState();
            string dir = Path.Combine(TestProgram.DataRoot, "out"), blocker = Path.Combine(dir, "blocker");
            Directory.CreateDirectory(dir);
            File.WriteAllText(blocker, "");
            var props = new PropsProvider(null);
            props.set(Defs.PN.OutputFolder.ToString(), dir);
            var helper = new VideoDownloadHelper(props, "mp4", DVDVideoSoft.AppFx.Logger.GetLogger("test"));
            var info = new DliItemInfo { OutputFolder = Path.Combine(blocker, "sub") };
            var item = new DliItem("u") { Title = "T", UserData = info };
            string name = DownloadItemHelper.BuildOutputFileName(props, item, "mp4", -1, false), path = Path.Combine(dir, name);

            // (The name itself is the hidden format DecryptText(63588) filled with name and
            // extension, so only what is done with the name can be seen here.)
            // A folder that can't be made falls back to the configured output folder.
            Assert.Equal(0, TestProgram.Call(helper, "PrepareOutputFileNames", item));
            Assert.Equal(dir, info.OutputFolder);
            Assert.Equal(path, info.OutputFileNameAfterDownloading);
            // An existing file gets an index, unless existing files are to be overwritten.
            File.WriteAllText(path, "");
            TestProgram.Call(helper, "PrepareOutputFileNames", item);
            Assert.Equal(Path.Combine(dir, Path.GetFileNameWithoutExtension(name) + " (1)" + Path.GetExtension(name)), info.OutputFileNameAfterDownloading);
            props.set(Main.Preferences.OverrideExistingFiles.ToString(), true);
            TestProgram.Call(helper, "PrepareOutputFileNames", item);
            Assert.Equal(path, info.OutputFileNameAfterDownloading);
            // With skipping on, an existing converted file ends the item there (-1).
            string converted = Path.Combine(dir, DownloadItemHelper.BuildOutputFileName(props, item, "mp4", -1, true));
            File.WriteAllText(converted, "");
            props.set(Main.Preferences.SkipDownloading.ToString(), true);
            Assert.Equal(-1, TestProgram.Call(helper, "PrepareOutputFileNames", item));
            Assert.Equal(converted, info.OutputFileNameAfterConversion);
            TestProgram.ResetState();
        }
    }
}
