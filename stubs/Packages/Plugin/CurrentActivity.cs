// Stand-in of the Plugin.CurrentActivity package: the Android activity on the screen.
namespace Plugin.CurrentActivity
{
    public static class CrossCurrentActivity
    {
    }
}
