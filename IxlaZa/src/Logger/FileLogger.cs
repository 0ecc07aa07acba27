/*
 * Sends log text to System.Diagnostics.Trace with a bracketed prefix, through one shared instance.
 * initFileLogger sets the prefix and turns output on, and until then every call to log returns
 * without writing.
 */
using System;
using System.Diagnostics;

namespace IxlaZa.Logger
{
    public class FileLogger
    {
        private Boolean _enableLog;
        private string _logPattern;

        private static FileLogger instance;

        public static FileLogger Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new FileLogger();
                }
                return instance;
            }
        }

        /// <summary>
        /// The instance registers itself as the shared one, and logging stays off until
        /// initFileLogger or EnableLog turns it on.
        /// </summary>
        private FileLogger()
        {
            instance = this;
        }

        public void initFileLogger(string ConfigFilename, string LogPattern, Boolean EnableLog)
        {
            _logPattern = LogPattern;
            _enableLog = EnableLog;
        }

        /// <summary>
        /// Because it chains to the private constructor, building a logger this way also replaces
        /// the shared Instance.
        /// </summary>
        public FileLogger(string ConfigFilename, string LogPattern, Boolean EnableLog) : this()
        {
            _logPattern = LogPattern;
            _enableLog = EnableLog;
        }


        /// <summary>
        /// Levels other than INFO, DEBUG and ERROR write nothing. With pattern "Device0", an ERROR
        /// call with "x" writes "[Device0] x", and a DEBUG call writes "[Device0][Debug] x" through
        /// Trace.WriteLine.
        /// </summary>
        public void log(int log_level, string log)
        {
            if (!_enableLog)
            {
                return;
            }
            if (log_level == (int)LogLevels.INFO)
            {
                Trace.TraceInformation("[" + _logPattern + "] " + log);
            }
            else if (log_level == (int)LogLevels.DEBUG)
            {
                System.Diagnostics.Trace.WriteLine("[" + _logPattern + "][Debug] " + log);
            }
            else if (log_level == (int)LogLevels.ERROR)
            {
                System.Diagnostics.Trace.TraceError("[" + _logPattern + "] " + log);
            }
        }
        public Boolean EnableLog
        {
            get { return _enableLog; }
            set { _enableLog = value; }
        }
    }
}
