namespace IxlaZa.Logger
{
    /// <summary>
    /// Levels rise with verbosity (ERROR 0, INFO 1, DEBUG 2), so comparisons rely on this order.
    /// </summary>
    public enum LogLevels
    {
        ERROR = 0,
        INFO,
        DEBUG
    }
}
