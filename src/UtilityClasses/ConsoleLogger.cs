namespace MisaZa.UtilityClasses
{
    public static class ConsoleLogger
    {
        /// <summary>
        /// Writes a line to the app's log.
        /// </summary>
        public static void Log(string message)
        {
            ModCommon.TraceLog(message);
        }
    }
}
