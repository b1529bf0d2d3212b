// Stand-in of the Plugin.Share package: the files name its namespace only.
namespace Plugin.Share
{
    public static class CrossShare
    {
    }
}
