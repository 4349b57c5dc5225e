/*
 * Hands out one lazily created logger per LoggerType, cached in static fields, so later calls with
 * the same type return the same instance for the life of the process.
 */
namespace Meldetra.Logger
{
    public class LogManager
    {
        static ILogger fileLogger;
        static ILogger databaseLogger;
        static ILogger consoleLogger;
        public static ILogger GetLogger(LoggerType type = LoggerType.File)
        {
            switch (type)
            {
                case LoggerType.File:
                    if (fileLogger == null)
                    {
                        fileLogger = new FileLogger();
                    }
                    return fileLogger;
                case LoggerType.Database:
                    if (databaseLogger == null)
                    {
                        databaseLogger = new DatabaseLogger();
                    }
                    return databaseLogger;
                case LoggerType.Console:
                    if (consoleLogger == null)
                    {
                        consoleLogger = new ConsoleLogger();
                    }
                    return consoleLogger;

            }
            // Reached only for a value outside the three named members, such as a cast integer;
            // callers then get null.
            return null;
        }
    }
}
