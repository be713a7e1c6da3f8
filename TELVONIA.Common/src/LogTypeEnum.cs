/*
 * Log categories with fixed values 0 to 5; DEBUG through FATAL come first, then FunctionLog.
 */
namespace TELVONIA.Common
{
    public enum LogTypeEnum
    {
        DEBUG = 0,
        INFO = 1,
        WARM = 2,
        ERROR = 3,
        FATAL = 4,
        FunctionLog = 5
    }
}
