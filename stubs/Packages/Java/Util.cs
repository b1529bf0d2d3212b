// Stand-in of the Java.Util part of Android's Java library: the files name its namespace only.
namespace Java.Util
{
    public class Locale
    {
    }
}
