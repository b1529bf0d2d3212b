/*
 * Pairs a header name with a value as two mutable strings, both null until set.
 */
namespace MisaZa.Views.CocossharpGameTable.POPUPPAGES
{
    public class TourneyListClass
    {
        public string HeaderName
        {
            get;
            set;
        }
        public string Value
        {
            get;
            set;
        }
    }
}
