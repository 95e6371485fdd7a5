// SKELETON
namespace DVDVideoSoft.AppFxApi
{
    public static class Defs { public enum PN { } public enum CommonPN { } public enum ACT { } public static class OSPN { } }
}
