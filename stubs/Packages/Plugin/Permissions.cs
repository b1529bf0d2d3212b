// Stand-in of the Plugin.Permissions package: the phone grants every permission here.
using System.Threading.Tasks;

namespace Plugin.Permissions
{
    public static class CrossPermissions
    {
        public static Task<bool> IsGrantedAsync(string permission) => Task.FromResult(true);
    }
}
