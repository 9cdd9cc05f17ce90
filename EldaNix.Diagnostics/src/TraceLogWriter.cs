using System;
using System.Text;
using System.IO;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Threading;

namespace EldaNix.Diagnostics
{
    /// <summary>
    ///  Allows the user to log informations and exceptions
    ///  into the in the machine defined files.
    /// </summary>
    public class TraceLogWriter : TraceListenerBase
    {
        #region Private Fields      
        /// <summary>
        /// The file descriptor of the log file
        /// </summary>
        private StreamWriter _logFileStreamWriter;
        /// <summary>
        /// The file descriptor of the exception file
        /// </summary>
        private StreamWriter _exceptionFileStreamWriter;
        /// <summary>
        /// Name of the log file.
        /// </summary>
        private string _fileName;
        /// <summary>
        /// Name of the exception file.
        /// </summary>
        private string _exceptionFileName;
        /// <summary>
        /// Extension of the log files.
        /// </summary>
        private string _fileExtension;
        /// <summary>
        /// Maximum size in bytes of the log files.
        /// </summary>
        private ulong _fileSize;
        /// <summary>
        /// Number of history files kept in the log directory.
        /// </summary>
        private uint _historyFiles;
        /// <summary>
        /// Writing files or gettting file status is a blocking operation.
        /// This event serializes the writes.
        /// </summary>
        private readonly AutoResetEvent _writeTrigger;
        #endregion

        #region Ctor

        /// <summary>
        /// Ctor
        /// </summary>
        public TraceLogWriter()
            : this(string.Empty)
        {
        }

        /// <summary>
        /// Ctor
        /// </summary>
        /// <param name="initData"></param>
        public TraceLogWriter(string initData)
            : base(initData)
        {
            // Name is set before anything else so that the listener is identifiable even if the
            // path setup below fails.
            Name = "TraceLogWriter";
            // Created signaled, so the first WriteToFile call passes WaitOne at once; each write
            // then resets it until its finally block sets it again.
            _writeTrigger = new AutoResetEvent(true);

            string moduleName = Process.GetCurrentProcess().ProcessName;

            // FilePath is null here unless the base constructor assigned it from initData; the
            // default folder is then named after the current process.
            if (FilePath == null)
            {
                //Set default path for log file
                string appPath = Environment.GetEnvironmentVariable("allusersprofile");
                FilePath = appPath + "\\Application Data\\EldaNix\\Logs\\" + moduleName;
            }

            // Try to create the directory structure if it does not exist. 
            // If we do not have permission to do so, do not worry now.
            // We will try to create the directory again when we want to open the file.
            if (!Directory.Exists(FilePath))
            {
                // Creation failures are swallowed because the constructor must not throw; a failed
                // open later only makes WriteToFile return without writing.
                try
                {
                    Directory.CreateDirectory(FilePath);
                }
                catch
                {
                }
            }

            // Same as FilePath: null unless initData set it. The process name, without extension,
            // becomes the default base name, e.g. "app" gives "app.log".
            if (_fileName == null)
            {
                //Set default name for log file
                _fileName = Path.GetFileNameWithoutExtension(moduleName);
            }
            // From here on _fileName holds the full path without extension; the extension is
            // appended on every open.
            _fileName = Path.Combine(FilePath, _fileName);

            if (_fileExtension == null)
            {
                //Set default extension for log file
                _fileExtension = "log";
            }

            // A given exception file name is relative to FilePath; the default is the log base
            // path plus "ex", e.g. "...\app" becomes "...\appex.log".
            if (_exceptionFileName != null)
            {
                _exceptionFileName = Path.Combine(FilePath, _exceptionFileName);
            }
            else
            {
                //Set default name for exception file
                _exceptionFileName = Path.Combine(FilePath, _fileName + "ex");
            }

            // 1048576 bytes is 1 MB.
            if (_fileSize == 0)
            {
                //Set default log file size to 1MB
                _fileSize = 1048576;
            }
            // Assigning through the setters applies their rules, so the size is raised to at least
            // 100 KB and a zero history count becomes 10.
            FileSize = FileSize;
            HistoryFiles = HistoryFiles;
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Maximum size in bytes of the log files.
        /// Default value is 1 MB but not less than 100 KB
        /// </summary>
        public ulong FileSize
        {
            get { return _fileSize; }
            set
            {
                // A ulong is never below zero, so this branch is taken only for 0, which selects
                // the 1 MB default.
                if (value <= 0)
                {
                    _fileSize = 1048576;//Default is 1048576 bytes (1 Mb).
                }
                else
                {
                    // Any nonzero value below 102400 bytes is raised to 102400, so a log file
                    // never rotates before about 100 KB.
                    if (value < 102400)     // 100 KB
                        _fileSize = 102400;
                    else
                        _fileSize = value;
                }
            }
        }
                
        /// <summary>
        /// How many files to keep in the log directory.
        /// </summary>
        public uint HistoryFiles
        {
            get { return _historyFiles; }
            // Zero selects the default of 10; any other value is kept, so the history can never be
            // empty.
            set { _historyFiles = (value <= 0) ? 10 : value; }
        }

        /// <summary>
        /// Path of the log files.
        /// </summary>
        public string FilePath
        {
            get;
            set;
        }

        /// <summary>
        /// Name of the log file.
        /// </summary>
        public string FileName
        {
            get
            {
                return _fileName;
            }
            set
            {
                // The name is read only when a writer is opened. Changing it while a file is open
                // would leave that writer pointing at the old file.
                if (_logFileStreamWriter == null)
                    _fileName = value;
                else
                    throw new InvalidOperationException("The name of the log file can not be changed while the log file is open");
            }
        }

        /// <summary>
        /// Name of the exception file.
        /// </summary>
        public string ExceptionFileName
        {
            get
            {
                return _exceptionFileName;
            }
            set
            {
                if (_exceptionFileStreamWriter == null)
                    _exceptionFileName = value;
                else
                    throw new InvalidOperationException("The name of the exception file can not be changed while the log file is open");
            }
        }

        /// <summary>
        /// Extension of the log file.
        /// </summary>
        public string FileExtension
        {
            get
            {
                return _fileExtension;
            }
            set
            {
                if (_logFileStreamWriter == null && _exceptionFileStreamWriter == null)
                    _fileExtension = value;
                else
                    throw new InvalidOperationException("The extension of the log or exception file can not be changed while those are open");
            }
        }
        #endregion

        #region Overridden Methods
        /// <summary>
        /// The message goes to the main log as a one-line pointer to the exception file, and the
        /// full exception text goes to the exception file.
        /// </summary>
        protected override void WriteToBackStore(Exception ex)
        {
            WriteLine(ex.Message + " for more details, look into " + _exceptionFileName + "." + _fileExtension);

            //Write the log entry into exception file
            StringBuilder sb = new StringBuilder(ex.ToString());
            if (ShowTime)
            {
                // When ShowTime is on, the timestamp is followed by IndentSize spaces and then the
                // exception text.
                sb.Insert(0, " ", IndentSize);
                sb.Insert(0, System.DateTime.Now);
            }
            sb.AppendLine();
            WriteToFile(sb.ToString(), _exceptionFileName, ref _exceptionFileStreamWriter);
        }

        protected override void WriteToBackStore(string str)
        {
            WriteToFile(str, _fileName, ref _logFileStreamWriter);
        }

        private StreamWriter SetupStreamWriter(string path, FileMode fileMode)
        {
            FileStream fs = null;
            try
            {
                // FileShare.Read lets other processes read the log while this writer holds it
                // open.
                fs = File.Open(path, fileMode, FileAccess.Write, FileShare.Read);
                  
                // Code page 1252 is fixed, so characters outside it are written as replacements.
                // AutoFlush keeps the file length current for the size check.
                StreamWriter sw = new StreamWriter(fs,Encoding.GetEncoding(1252)) { AutoFlush = true };
              

                ProcessModule mainModule = Process.GetCurrentProcess().MainModule;
                // Every newly opened file starts with a header naming the executable and its
                // product version. This line also counts toward the file size.
                sw.WriteLine("Log file for " + mainModule.FileName + " with version " + mainModule.FileVersionInfo.ProductVersion);

                return sw;
            }
            catch
            {
                if (fs != null)
                    fs.Close();
            }
            return null;
        }

        private void WriteToFile(string str, string fileName, ref StreamWriter streamFile)
        {
            try
            {
                // Blocks until the previous write has finished; the finally block always releases
                // the next one, even after an early return.
                _writeTrigger.WaitOne();

                string completeFileName = fileName + "." + _fileExtension;
                //If the stream writer is null because it was closed or starting, setup it.
                if (streamFile == null)
                {
                    streamFile = SetupStreamWriter(completeFileName, FileMode.Append);
                    // When the open fails the message is dropped, and the next call tries to open
                    // the file again.
                    if (streamFile == null)
                        return;
                }

                // str.Length counts characters, not encoded bytes. Under 1252 each character is
                // one byte, so the two match.
                if ((ulong)(streamFile.BaseStream.Length + str.Length) > _fileSize)
                {
                    //File is bigger than size accepted.
                    //Initialize variables.
                    string fileNameTmp = string.Empty;
                    string filenameTmp2 = string.Empty;
                    // This is the oldest history slot. With 10 history files it is "name.10.ext",
                    // and it is deleted to make room for the shift.
                    string completeFileNameOver = fileName + "." + _historyFiles + "." + _fileExtension;
                    //Close file before rotating the history files
                    streamFile.Close();
                    streamFile = null;

                    //Remove the last file from history and resort the history files
                    if (File.Exists(completeFileNameOver))
                    {
                        try
                        {
                            File.SetAttributes(completeFileNameOver, FileAttributes.Normal);
                            File.Delete(completeFileNameOver);
                        }
                        catch
                        {
                            // If the oldest file cannot be deleted, the message is dropped and the
                            // writer stays closed, so the next call reopens the file in append
                            // mode.
                            return;
                        }
                    }

                    //Go trough all the history files starting from _historyFiles - 1 (i.e. _historyFiles was deleted)
                    if (_historyFiles > 1)
                    {
                        // The loop shifts from the highest index down, so that each move targets a
                        // slot that has already been emptied: 9 to 10, then 8 to 9, down to 1 to
                        // 2.
                        for (uint j = _historyFiles - 1; j > 0; j--)
                        {
                            fileNameTmp = fileName + "." + j + "." + _fileExtension;
                            filenameTmp2 = fileName + "." + (j + 1) + "." + _fileExtension;
                            if (File.Exists(fileNameTmp))
                            {
                                File.SetAttributes(fileNameTmp, FileAttributes.Normal);
                                // If a move throws, the outer catch drops the message and the
                                // writer is left null.
                                File.Move(fileNameTmp, filenameTmp2);
                            }
                        }
                    }

                    if (File.Exists(completeFileName))
                    {
                        //Rename current file to filename.1.ext
                        filenameTmp2 = fileName + ".1" + "." + _fileExtension;
                        File.SetAttributes(completeFileName, FileAttributes.Normal);
                        File.Move(completeFileName, filenameTmp2);
                    }

                    // FileMode.Create starts an empty file. The current file was just moved to
                    // ".1", so nothing is lost.
                    streamFile = SetupStreamWriter(completeFileName, FileMode.Create);
                }

                streamFile?.Write(str);
            }
            catch
            {
                // Any failure drops the message and discards the writer, so the next write starts
                // again by reopening the file.
                try
                {
                    streamFile?.Close();
                }
                catch
                {
                }
                streamFile = null;
            }
            finally
            {
                _writeTrigger.Set();
            }
        }

        #region Fill In Methods
        protected override void Dispose(bool disposing)
        {
            if (disposing)
                Close();
        }

        /// <summary>
        /// Synchronized locks the instance, but WriteToFile waits on _writeTrigger instead, so
        /// Close is not ordered against a write that is in progress.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public override void Close()
        {
            if (_logFileStreamWriter != null)
            {
                _logFileStreamWriter.Close();
                _logFileStreamWriter = null;
            }
            if (_exceptionFileStreamWriter != null)
            {
                _exceptionFileStreamWriter.Close();
                _exceptionFileStreamWriter = null;
            }

            base.Close();
        }
        #endregion
        #endregion
    }
}
