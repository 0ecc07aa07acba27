namespace IxlaZa.Logger
{
    /// <summary>
    /// Levels rise with verbosity (Error 0, Info 1, Debug 2), so comparisons rely on this order.
    /// </summary>
    public enum LogLevel
    {
        Error = 0,
        Info,
        Debug
    }
}
