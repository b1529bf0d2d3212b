/*
 * Declares a static class with no members.
 */
namespace MisaZa.UtilityClasses
{
    public static class LoginEnum
    {
    }
}
