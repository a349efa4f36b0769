namespace TMCalcExtended {
    using System.Runtime.InteropServices;
    using TMCalcExtended.Result;

    // ITMCalcExt представляет собой интерфейс, видимый из COM
    [Guid("b7d0965f-b098-406d-9dfa-9bb1bcaed744"), ComVisible(true)]
    public interface ITMCalcExt {
        // Подключиться
        [DispId(3)]
        string TM_LOGON();

        // Отключиться
        [DispId(4)]
        string TM_LOGOFF();

        // Завершить работу
        [DispId(7)]
        string TM_SHUTDOWN();

        // Возвратить текст сообщения об ошибке
        [DispId(10)]
        string TM_GETLASTERROR();

        // Заблокировать использование TM_SETDATA и TM_CLEARDATA
        [DispId(11)]
        string TM_LOCK();

        // Разблокировать операции над входной строкой
        [DispId(12)]
        string TM_UNLOCK();

        // Очистить входную строку
        [DispId(15)]
        string TM_CLEARDATA();

        // Добавить данные во входную строку
        [DispId(16)]
        string TM_SETDATA(string input);

        // Возвратить результат вычислений
        [DispId(18)]
        string TM_GETRESULT();

        // Выполнить вычисления
        [DispId(20)]
        string TM_EXECUTE(string input);

        // Версия формата результата
        [DispId(100)]
        string ResultFormatVersion {
            get;
        }

        // Получение переменной "Максимально допустимое кол-во пользовательских вычислений" в виде строки
        [DispId(101)]
        string MaximumCalcCount {
            // The count is exposed as a string rather than a number.
            get;
        }

        // Получение переменной "Текущее кол-во пользовательских вычислений" в виде строки
        [DispId(102)]
        string CalcCount {
            get;
        }
        
        /// <summary>
        /// Late-bound callers bind to the DispId values, so renumbering one breaks existing callers
        /// even if the name stays.
        /// </summary>
        [DispId(103)]
        ComCalcCount GetCalcCount();
        
        [DispId(104)]
        void SetTMCalcServiceAdress(string adress);
    }
}
namespace TMCalcExtended.Result {
    using System.Runtime.InteropServices;

    /// <summary>
    /// ClassInterfaceType.None exposes only the IComCalcCount members to COM. The Guid is the
    /// identity COM clients register against, so it has to stay fixed.
    /// </summary>
    [Guid("53b3af92-bbb6-4e71-b9a1-4557bac37922")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class ComCalcCount : IComCalcCount {
        public string CurrentCalcCount {
            get;
            // Setters are internal, so COM callers can only read the counts and only this assembly
            // fills them.
            internal set;
        }

        public string MaximumCalcCount {
            get;
            internal set;
        }

        public bool IsOk {
            get;
            internal set;
        }
    }
}
