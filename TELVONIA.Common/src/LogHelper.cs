/*
 * Writes messages through two named log4net loggers, "InfoLog" for normal entries and "Error" for
 * failures. Before writing, it copies event name, user IP, event GUID and system name into log4net
 * thread-context properties so layouts can print them. Null values become empty strings.
 */
using System;
using log4net;
using log4net.Repository;
using log4net.Config;

namespace TELVONIA.Common
{
    /// <summary>
    /// 日志记录帮助类
    /// </summary>
    public class LogHelper
    {
        /// <summary>
        /// Created once at type load; what they write and where depends on the log4net
        /// configuration for these logger names.
        /// </summary>
        public static readonly ILog logInfo = LogManager.GetLogger("InfoLog");
        public static readonly ILog logError = LogManager.GetLogger("Error");

        /// <summary>
        /// 记录日志
        /// </summary>
        /// <param name="logTypeEnum">日志类型（错误日志、普通日志）</param>
        /// <param name="eventName">操作事件名</param>
        /// <param name="userIP">用户使用的IP地址</param>
        /// <param name="eventGuid">事件当次事务的GUID</param>
        /// <param name="systemName">系统名称</param>
        /// <param name="message">输出的错误信息、日志信息</param>
        /// <param name="exception">异常</param>
        /// <returns></returns>
        public static void Log(LogTypeEnum logTypeEnum, string eventName
            , string userIP, string eventGuid, string systemName
            , string message, Exception exception = null)
        {
            //获取日志对象
            ILog log = GetLogger();

            //配置日志器中的附加信息
            //事件标识
            log4net.ThreadContext.Properties["EventName"] = eventName == null ? "" : eventName;
            //用户IP
            log4net.ThreadContext.Properties["UserIP"] = userIP == null ? "" : userIP;
            //事件GUID
            log4net.ThreadContext.Properties["EventGuid"] = eventGuid == null ? "" : eventGuid;
            //系统名称
            log4net.ThreadContext.Properties["SystemName"] = systemName == null ? "" : systemName;       

            // An entry is treated as an error when an exception is passed or the type is ERROR or
            // FATAL. Any other LogTypeEnum value without an exception goes to the info logger.
            bool isError = exception != null || logTypeEnum == LogTypeEnum.ERROR || logTypeEnum == LogTypeEnum.FATAL;
            // A null info message is dropped. An error entry is written even with a null message,
            // so the exception alone can be logged.
            if (logInfo.IsInfoEnabled && !isError && message != null)
            {
                logInfo.Info(message);
                return;
            }
           
            if (logError.IsErrorEnabled && isError)
            {
                logError.Error(message, exception);
            }
        }

        /// <summary>
        /// 获取日志器ILog
        /// </summary>
        /// <returns></returns>
        private static ILog GetLogger()
        {
            return LogManager.GetLogger("logger");
        }
    }
}
