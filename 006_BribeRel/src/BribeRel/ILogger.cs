using System;

namespace BribeRel
{
    /// <summary>
    /// Логгер
    /// </summary>
    public interface ILogger : IDisposable
    {
        /// <summary>
        /// Сохранить сообщение в лог с учетом категории (mask)
        /// </summary>
        /// <param name="flag">Категория сообщения</param>
        /// <param name="errMessage">Текст сообщения</param>
        void Save(uint flag, string errMessage);
        /// <summary>
        /// Сохранить сообщение (без учета категории)
        /// </summary>
        /// <param name="errMessage">Текст сообщения</param>
        void Save(string errMessage);
        void Dispose();
        /// <summary>
        /// Флаг, по которому определяется сохранение логов (какой тип записей сохранять)
        /// </summary>
        uint LogFlags { get; set; }
        /// <summary>
        /// Holds the message of the most recent failure, or is empty. FileLogger clears it at the
        /// start of each write.
        /// </summary>
        string LastErrorMessage { get; }
    }

}
