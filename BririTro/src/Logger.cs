namespace BririTro
{
    /// <summary>
    /// The log4net logger that caught exceptions are written to. The program configures log4net
    /// once at its start.
    /// </summary>
    public class Logger
    {
        public static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(Logger));
    }
}
