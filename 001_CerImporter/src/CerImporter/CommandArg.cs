/*
 * Parses the command line into import settings, an error code and a command state that Program
 * reads after InputArgs returns. Each argument is tested against the switches -c, -a and -u and
 * the value options -w=, -n=, -f= and -k=. The first bad argument sets ErrorCode and ends the
 * loop. A final check marks the command as Error unless the last argument succeeded, a file path
 * was accepted and a store name remains.
 */
using System;
using System.Text.RegularExpressions;
using System.IO;
using System.Security.Cryptography.X509Certificates;

namespace CerImporter
{
    class CommandArg
    {
        /// <summary>
        /// Backing field read and written only through UsersCommand, whose setter limits changes.
        /// </summary>
        commandTypeEnum _usersCommand;

        public CommandArg()
        {
            StoreLocation = StoreLocation.LocalMachine;
            StoreName = System.Security.Cryptography.X509Certificates.StoreName.My.ToString();
            Clear();
        }

        // Команда пользователя.
        public commandTypeEnum UsersCommand
        {
            get { return _usersCommand; }
            protected set
            {
                // Empty and Error are always accepted, but any other command is stored only while
                // the current one is Empty. Once Import is set, it can only be replaced through
                // Error or a reset.
                if ((value == commandTypeEnum.Empty) || 
                    (value == commandTypeEnum.Error) ||
                    (_usersCommand == commandTypeEnum.Empty))
                {
                    _usersCommand = value;
                }
            }
        }

        // Путь файлу.
        public string FileName { get; private set; }

        // Пароль файла.
        public string Password { get; private set; }

        // Имя хранилища.
        public string StoreName { get; private set; }

        // Очистить хранилище перед импортом ?
        public bool IsClearBeforeAdd { get; private set; }

        // Выполнить добавление в центры сертификации ?
        public bool IsAddCertificateAuthority { get; private set; }

        // В хранилище текущего пользователя ?
        public StoreLocation StoreLocation { get; private set; }

        // Код сертификата.
        public string OID { get; private set; }

        // Проверочный код.
        public string AppKey { get; private set; }

        // Код ошибки.
        public int ErrorCode { get; private set; }

        // Интерпретация входных аргументов.
        public void InputArgs(string[] args)
        {
            Clear();
            bool isSuccess = false;
            
            try
            {
                // Set before any argument is read. A failure then switches the state to Error in
                // the finally block.
                UsersCommand = commandTypeEnum.Import;

                foreach (string strParam in args)
                {
                    // Reset for each argument, so after the loop it reflects only the last
                    // argument read. An empty argument list leaves it false, which gives Error
                    // with code -1.
                    isSuccess = false;

                    // Режим очистки  (-c)
                    if (Regex.IsMatch(strParam, @"(?i)^-c$"))
                    {
                        IsClearBeforeAdd = true;
                        isSuccess = true;
                        continue;
                    }

                    // Режим записи в центры сентификации  (-a)
                    if (Regex.IsMatch(strParam, @"(?i)^-a$"))
                    {
                        IsAddCertificateAuthority = true;
                        isSuccess = true;
                        continue;
                    }

                    // Режим записи в хранилище текущего пользователя  (-u)
                    if (Regex.IsMatch(strParam, @"(?i)^-u$"))
                    {
                        StoreLocation = StoreLocation.CurrentUser;
                        isSuccess = true;
                        continue;
                    }

                    // Пароль
                    if (strParam.StartsWith(@"-w="))
                    {
                        // Unlike the switches, value prefixes are matched case-sensitively. An
                        // empty password is accepted here and refused later by Program.
                        string strPassword = strParam.Substring(3);
                        if ((strPassword.Length >= 2) && (strPassword.StartsWith("\"")) && (strPassword.EndsWith("\"")))
                            strPassword = strPassword.Substring(1, strPassword.Length - 2);

                        Password = strPassword;
                        isSuccess = true;
                        continue;
                    }

                    // Имя хранилища
                    if (strParam.StartsWith(@"-n="))
                    {
                        string strStoreName = strParam.Substring(3);
                        if ((strStoreName.Length >= 2) && (strStoreName.StartsWith("\"")) && (strStoreName.EndsWith("\"")))
                            strStoreName = strStoreName.Substring(1, strStoreName.Length - 2);

                        if (!string.IsNullOrWhiteSpace(strStoreName))
                        {
                            StoreName = strStoreName;
                            isSuccess = true;
                        }
                        else
                        {
                            // -3 marks an empty store name, for example -n="".
                            ErrorCode = -3;
                            break;
                        }
                        continue;
                    }

                    // Файл
                    if (strParam.StartsWith(@"-f="))
                    {
                        string strFileName = strParam.Substring(3);

                        // Null when the quoted or unquoted path fails the pattern check, and that
                        // also gives -2.
                        strFileName = PathValidate(strFileName);

                        if (!string.IsNullOrWhiteSpace(strFileName) && File.Exists(strFileName))
                        {
                            FileName = strFileName;
                            isSuccess = true;
                        }
                        else
                        {
                            // -2 means the path was invalid or the file does not exist.
                            ErrorCode = -2;
                            break;
                        }
                        continue;
                    }

                    // Проверочный код
                    if (strParam.StartsWith(@"-k="))
                    {
                        string strAppKey = strParam.Substring(3);
                        if ((strAppKey.Length >= 2) && (strAppKey.StartsWith("\"")) && (strAppKey.EndsWith("\"")))
                            strAppKey = strAppKey.Substring(1, strAppKey.Length - 2);
                        if (!string.IsNullOrWhiteSpace(strAppKey))
                        {
                            AppKey = strAppKey;
                            isSuccess = true;
                        }
                        else
                        {
                            // An empty key shares code -1 with unknown arguments.
                            ErrorCode = -1;
                            break;
                        }
                        continue;
                    }

                    // Все остальное - неверный параметр командной строки.
                    ErrorCode = -1;
                    // Code -1 was set on the line above, and the loop stops at the first argument
                    // that matches no option.
                    break;
                }
            }
            catch
            { }
            finally
            {
                // Also runs after a swallowed exception. isSuccess is then false, so the result is
                // Error with at least code -1.
                if (!isSuccess || string.IsNullOrWhiteSpace(FileName) || string.IsNullOrWhiteSpace(StoreName))
                {
                    UsersCommand = commandTypeEnum.Error;
                    if (ErrorCode == 0)
                        ErrorCode = -1;
                }
            }

        }

        // Очистка проинициализированных ранее полей
        void Clear()
        {
            // StoreLocation, OID and AppKey are not reset here, so they keep values from an
            // earlier InputArgs call.
            UsersCommand = commandTypeEnum.Empty;
            FileName = null;
            Password = null;
            StoreName = System.Security.Cryptography.X509Certificates.StoreName.My.ToString();
            IsClearBeforeAdd = false;
            IsAddCertificateAuthority = false;
            ErrorCode = 0;
        }

        /// <summary>
        /// Returns the path without surrounding quotes, or null. On Windows, "C:\certs\a.pfx"
        /// matches as "C:" followed by the segments "\certs" and "\a.pfx". A bare "a.pfx" fails
        /// because every segment must start with a backslash.
        /// </summary>
        string PathValidate(string path)
        {
            // Удалить кавычки
            if ((path.Length >= 2) && (path.StartsWith("\"")) && (path.EndsWith("\"")))
                path = path.Substring(1, path.Length - 2);

            // Проверка пути
            string strPattern = @"^(([a-zA-Z]:)?|(\\?)|((\.\.)?))(\\[^<>:\""/\\|?*]+)+\\?$";
            // When the separator is '/', segments must start with '/', optionally after one or two
            // dots, for example "./a.pfx".
            if (Path.DirectorySeparatorChar == '/')
                strPattern = @"^(\.{0,2})(/[^/\0]+)+/?$";
            return Regex.IsMatch(path, strPattern) ? path : null;
        }
    }

    /// <summary>
    /// Empty is the state after Clear, Import is set at the start of parsing, and Error is set on
    /// any parse failure.
    /// </summary>
    internal enum commandTypeEnum
    {
        Empty,
        Error,
        Import,
    }
}
