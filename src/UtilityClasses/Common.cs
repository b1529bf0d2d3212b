using System;

namespace MisaZa.UtilityClasses
{
    public static class Common
    {
        /// <summary>The texts of the chosen language.</summary>
        public static readonly Lazy<LanguageResource> ObjLanguageResource = new Lazy<LanguageResource>(() => new LanguageResource());
    }
}
