using System;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Security.AccessControl;
using System.Security.Principal;
namespace BribeRel
{
    /// <summary>
    /// Класс с методами для логгирования данных
    /// </summary>
    public class FileLogger : ILogger, IDisposable
    {
        private long _maxLength;
        private uint _logFlags;

        /// <summary>
        /// uint.MaxValue enables every category.
        /// </summary>
        public FileLogger(string logFilePath) : this(logFilePath, uint.MaxValue)
        {
        }

        public FileLogger(string logFilePath, long maxFileLength) : this(logFilePath, uint.MaxValue, maxFileLength)
        {
        }

        /// <summary>
        /// The default limit is 1024000 bytes, and the same value replaces a non-positive
        /// maxFileLength.
        /// </summary>
        public FileLogger(string logFilePath, uint flags) : this(logFilePath, flags, 1024000)
        {
        }

        private string _pathFileName = string.Empty;
        private StreamWriter _fs;
        private string _lastErrorMessage = string.Empty;
        private Object _lockObj = new Object();
        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="logFilePath">Полное имя файла-лога</param>
        /// <param name="flags">Флаги, влияющие на то, какие сообщения будут сохраняться в файл-лог</param>
        /// <param name="maxFileLength">Макс. размер файла в байтах</param>
        public FileLogger(string logFilePath, uint flags, long maxFileLength)
        {
            _pathFileName = Path.GetFullPath(logFilePath);
            _logFlags = flags;
            _maxLength = maxFileLength > 0 ? maxFileLength : 1024000;
            // Errors are not thrown. They go to LastErrorMessage and the writer stays null, so the
            // first write retries opening the file.
            try
            {
            string folderName = Path.GetDirectoryName(_pathFileName);
            if (!Directory.Exists(folderName))
            {
                CreateFolder(folderName);
            }
            if (File.Exists(_pathFileName))
            {
                    SetFileAccessToEveryoneAsNeeded(_pathFileName);
                // An existing file already over the limit is rotated before it is opened.
                if (CreateBackupAsNeeded(_pathFileName, null))
                {
                    CreateFile(_pathFileName);
                }
            }
            else
            {
                    CreateFile(_pathFileName);
            }

            // FileShare.ReadWrite lets other processes read or append while this writer holds the
            // file.
            _fs = new StreamWriter(new FileStream(_pathFileName, FileMode.Append, FileAccess.Write, FileShare.ReadWrite, 1024));
            }
            catch (Exception ex)
            {
                _lastErrorMessage = ex.Message;
            }
        }
        
        public uint LogFlags 
        { 
            get { return _logFlags; } 
            set { _logFlags = value; } 
        }

        public string LastErrorMessage { get { return _lastErrorMessage; } }

        /// <summary>
        /// Сохранить сообщение в файл-лог, если это разрешено флагами
        /// </summary>
        /// <param name="flag">Флаг (категория сообщения)</param>
        /// <param name="message">Текст сообщения</param>
        public void Save(uint flag, string message)
        {
            //Формат сообщения в логе: <дата_время> \t <сообщение> \r\n
            string s = string.Format("{0}\t{1}\r\n"
                , DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss")
                , message);
            // The timestamp is taken before the lock, so concurrent callers may write lines
            // slightly out of time order.
            lock(_lockObj)
            {
                // A message is saved when any bit of flag is enabled. Example: LogFlags 0x2 keeps
                // flag 0x6 and drops 0x1, and flag 0 is never saved.
                if ((flag & _logFlags) != 0) { SaveImp(s); } //Сохраняем в файл
            }
        }

        /// <summary>
        /// Сохранить сообщение в файл-лог
        /// </summary>
        /// <param name="message">Текст сообщения</param>
        public void Save(string message)
        {
            //Формат сообщения в логе: <дата_время> \t <сообщение> \r\n
            string s = string.Format("{0}\t{1}\r\n"
                , DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss")
                , message);
            lock (_lockObj)
            {
                SaveImp(s); //Сохраняем в файл
            }
        }

        public void Dispose()
        {
            if (_fs != null)
            {
                _fs.Close();
            }
        }

        /// <summary>
        /// Записать сообщение в файл-лог
        /// </summary>
        /// <param name="message">Сообщение</param>
        private void SaveImp(string message)
        {
            try
            {
                // This is cleared on every attempt, so LastErrorMessage describes only the latest
                // write.
                _lastErrorMessage = string.Empty;
                if (_fs == null)
                    _fs = new StreamWriter(new FileStream(_pathFileName, FileMode.Append, FileAccess.Write, FileShare.ReadWrite, 1024));
                // The size check runs before writing, so a file can exceed the limit by one
                // message before it is rotated.
                if (CreateBackupAsNeeded(_pathFileName, _fs))
                {
                    CreateFile(_pathFileName);
                    _fs.Close();
                    _fs = new StreamWriter(new FileStream(_pathFileName, FileMode.Append, FileAccess.Write, FileShare.ReadWrite, 1024));
                }

                _fs.Write(message);
                _fs.Flush();
            }
            catch (Exception ex)
            {
                _lastErrorMessage = ex.Message;
                // After a failure the writer is discarded, and the next call reopens the file.
                Dispose();
                _fs = null;
            }
        }

        private void CreateFolder(string path)
        {
            Directory.CreateDirectory(path);
            try
            {
            // Grants Everyone full control, inherited by the folder's direct files and subfolders
            // only (NoPropagateInherit).
            FileSystemAccessRule fullControlRcl = new FileSystemAccessRule(new SecurityIdentifier(WellKnownSidType.WorldSid, null), FileSystemRights.FullControl, InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit, PropagationFlags.NoPropagateInherit, AccessControlType.Allow);
            DirectorySecurity dirSec = Directory.GetAccessControl(path);
            dirSec.AddAccessRule(fullControlRcl);
            Directory.SetAccessControl(path, dirSec);
            }
            catch (PlatformNotSupportedException) { } // платформа без ACL
        }

        /// <summary>
        /// Создать пустой файл и установить доступ к нему как нужно
        /// </summary>
        /// <param name="pathFileName">Полное имя файла-лога</param>
        private void CreateFile(string pathFileName)
        {
            // File.Create truncates, so this always leaves an empty file.
            File.Create(pathFileName).Close();
            SetFileAccessToEveryoneAsNeeded(pathFileName);
        }

        /// <summary>
        /// Сохранить файл-лог как бекап, если он стал слишком большим
        /// </summary>
        /// <param name="pathFileName">Полное имя файла-лога</param>
        private bool CreateBackupAsNeeded(string pathFileName, TextWriter fs)
        {
            var isBackupCreated = false;
            FileInfo fi = new FileInfo(_pathFileName);
            if (fi.Length > _maxLength)
            {
                // The writer is closed first so the file can be renamed. The backup is the log
                // path followed by _yyyy.MM.dd_HH-mm-ss.bak.
                if (fs != null) { try { fs.Close(); } catch { } }
                fi.MoveTo(_pathFileName + "_" + DateTime.Now.ToString("yyyy.MM.dd_HH-mm-ss") + ".bak");//Делаем бекап (т.е. переименовываем старый файл-лог)
                isBackupCreated = true;
            }
            return isBackupCreated;
        }

        /// <summary>
        /// Установить доступ к файлу как нужно.
        /// </summary>
        /// <param name="pathFileName"></param>
        private void SetFileAccessToEveryoneAsNeeded(string pathFileName)
        {
            try
            {
            // Inherited rules count, so a grant from the folder is enough; only the first rule for
            // the Everyone SID is examined.
            var rule = File.GetAccessControl(pathFileName, AccessControlSections.Access)
                            .GetAccessRules(true, true, typeof(SecurityIdentifier))
                            .Cast<FileSystemAccessRule>()
                            .FirstOrDefault(p => p.IdentityReference.Value == "S-1-1-0");//Well known SID for "Everyone".

            if (rule == null || rule.AccessControlType != AccessControlType.Allow || !rule.FileSystemRights.HasFlag(FileSystemRights.FullControl))
            {
                FileSystemAccessRule fullControlRcl = new FileSystemAccessRule(
                    new System.Security.Principal.SecurityIdentifier(System.Security.Principal.WellKnownSidType.WorldSid, null),
                    FileSystemRights.FullControl,
                    AccessControlType.Allow);
                FileSecurity fileSec = File.GetAccessControl(pathFileName);
                fileSec.AddAccessRule(fullControlRcl);
                File.SetAccessControl(pathFileName, fileSec);
            }
            }
            catch (PlatformNotSupportedException) { } // платформа без ACL
        }
    }
}
