// SKELETON
namespace DVDVideoSoft.Utils
{
    public interface ILogWriter { }
}
