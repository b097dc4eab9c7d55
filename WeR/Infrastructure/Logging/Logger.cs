/*
 * Wraps a log4net logger made for a type and prefixes every line with its logical unit in
 * brackets. The static constructor runs once, before the first Logger is made, and sets up
 * log4net's basic console configuration only when this assembly's repository has none yet. Each
 * write method builds its text through Format and hands it to the matching log4net level, with the
 * exception attached where one is given.
 */
using System;
using System.Linq;
using log4net;
using log4net.Config;
using WeR.Infrastructure.Logging.Entites;

namespace WeR.Infrastructure.Logging
{
    /// <summary>
    /// Writes through log4net, tagged with the logical unit. The first text is the method name or
    /// the message; whatever follows is appended to the line.
    /// </summary>
    public class Logger
    {
        private readonly ILog _log;
        private readonly WeRLogicalUnit _logicalUnit;

        static Logger()
        {
            var repository = LogManager.GetRepository(typeof(Logger).Assembly);
            if (!repository.Configured)
            {
                BasicConfigurator.Configure(repository);
            }
        }

        public Logger(Type type, WeRLogicalUnit logicalUnit = WeRLogicalUnit.General)
        {
            _log = LogManager.GetLogger(type);
            _logicalUnit = logicalUnit;
        }

        public bool DefaultLoggerDebugMode => _log.IsDebugEnabled;

        public void Debug(string text, params object[] details) => _log.Debug(Format(text, details));

        public void DebugMethodEntrance(string method, params object[] parameters) => _log.Debug(Format($"{method} entered", parameters));

        public void DebugMethodExit(string method, params object[] parameters) => _log.Debug(Format($"{method} exited", parameters));

        public void Info(string text, params object[] details) => _log.Info(Format(text, details));

        public void Warn(string text, params object[] details) => _log.Warn(Format(text, details));

        public void Warn(Exception exception, string text, params object[] details) => _log.Warn(Format(text, details), exception);

        /// <summary>
        /// Format drops the empty text, so the line holds only the unit and the details.
        /// </summary>
        public void Error(Exception exception, params object[] details) => _log.Error(Format(string.Empty, details), exception);

        public void ErrorWithoutException(string text, params object[] details) => _log.Error(Format(text, details));

        public void ErroException(string text, Exception exception, params object[] details) => _log.Error(Format(text, details), exception);

        private string Format(string text, object[] details)
        {
            // Nulls and empty strings are dropped and a null details array counts as empty; e.g.
            // unit Admin, text "Main", details null and "x" give "[Admin] Main | x".
            var parts = new object[] { text }.Concat(details ?? []).Where(o => o != null && !(o is string s && s.Length == 0));
            return $"[{_logicalUnit}] {string.Join(" | ", parts)}";
        }
    }
}
