/*
 * Buffers timestamped log lines in memory and appends them to a log file named after the minute
 * the logger was created. Add(string) buffers a line and writes to disk once 1000 lines have
 * gathered, and Flush and Close write everything on demand. Each write opens the file in append
 * mode, writes a list and clears it. LogList and TempList are the two buffers, and _blockLog
 * chooses between them.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace WavOMatic
{
    public class Logger
    {
        private string _logFileName;
        private string _logFullFileName;
        private string _logDirectory = string.Empty;
        private string _message;
        /// <summary>
        /// Lines collect here until a write; the lists hold text, not open file handles.
        /// </summary>
        private List<string> LogList = new List<string>();
        private List<string> TempList = new List<string>();
        private bool _blockLog = false;
        private int Percentage;

        public Logger(string pLogDirectory)
        {
            _logDirectory = pLogDirectory;
            CreateLogFile();
        }

        public void CreateLogFile()
        {
            // The name has minute resolution, and the writer appends, so loggers created within
            // the same minute share one file.
            _logFileName = "Wave-o-Matic-" + DateTime.Now.ToString("yyyy-MM-dd-HHmm") + ".log";
            _logFullFileName = _logDirectory + "\\" + _logFileName;
            using (StreamWriter sw = new StreamWriter(_logFullFileName, append: true))
            {
                sw.WriteLine(string.Format("{0}: Creating LogFile '{1}' ({2})",
                    DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.ffff"), _logFileName, _logDirectory));
            }
        }

        public void Close()
        {
            // The closing line is added first, so it is written along with the rest; no file stays
            // open afterwards.
            Add("Closing LogFile '" + _logFileName + "'");
            WriteToFile(LogList);
            WriteToFile(TempList);
        }

        public void Flush()
        {
            Add("Flush lines to logfile");
            WriteToFile(LogList);
            WriteToFile(TempList);
        }

        public void Add(string pMessage)
        {
            _message = pMessage;
            if (!_blockLog)
            {
                LogList.Add(DateTime.Now.ToString(("yyyy-MM-dd HH:mm:ss.ffff")) + ": " + pMessage);
            }
            else
            {
                TempList.Add(DateTime.Now.ToString(("yyyy-MM-dd HH:mm:ss.ffff")) + ": " + pMessage);
            }
            // At 1000 lines or more (the percentage overload can pass 1000 unchecked) the buffer is
            // written and cleared; lines added while the flag is set go to TempList, which is
            // written right after.
            if (LogList.Count >= 1000)
            {
                _blockLog = true;
                WriteToFile(LogList);
                _blockLog = false;
                WriteToFile(TempList);
            }
        }

        /// <summary>
        /// Clear runs only after the writer is disposed, so if a write throws, the lines stay
        /// buffered.
        /// </summary>
        private void WriteToFile(List<string> pStringList)
        {
            using (var sw = new StreamWriter(_logFullFileName, append: true))
            {
                for (int i = 0; i < pStringList.Count; i++)
                    sw.WriteLine(pStringList[i]);
            }
            pStringList.Clear();
        }

        /// <summary>
        /// This overload skips _blockLog and the 1000-line check, so its lines stay buffered until
        /// a later Add(string), Flush or Close.
        /// </summary>
        public void Add(string pMessage, int pPercentage)
        {
            _message = pMessage;
            Percentage = pPercentage;
            LogList.Add(DateTime.Now.ToString(("yyyy-MM-dd HH:mm:ss.ffff")) + ": " + pMessage);
        }
    }
}
