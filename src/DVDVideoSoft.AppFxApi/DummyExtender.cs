// SKELETON
namespace DVDVideoSoft.AppFxApi
{
    public class DummyExtender : IAppExtender { }
}
