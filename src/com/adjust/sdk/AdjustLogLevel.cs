namespace com.adjust.sdk
{
    public enum AdjustLogLevel
    {
        /// <summary>
        /// Levels rise with severity from 1; Suppress is highest, and zero names none.
        /// </summary>
        Verbose = 1, // V
        Debug = 2,   // D
        Info  = 3,   // I
        Warn  = 4,   // W
        Error = 5,   // E
        Assert = 6,  // A
        Suppress = 7
    }
}
