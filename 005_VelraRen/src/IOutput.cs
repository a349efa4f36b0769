using System;
using System.Runtime.InteropServices;

namespace FenviTo
{
    #region IResultTariff
    /// <summary>
    /// Результат получения тарифного руководства
    /// </summary>
    [Guid("d52a8f7a-e6af-4691-8ec2-389da9bf4c7e")]
    [ComVisible(true)]
    public interface IResultTariff
    {
        /// <summary>
        /// Возвращает истину, если результат успешный
        /// </summary>
        [DispId(1)]
        bool IsOk
        {
            // IsOk (DispId 1) and ErrorMessage (DispId 2) carry the same numbers in IResultTariff,
            // IResultRoute and IResultCons, so a caller can check any of the three results the
            // same way.
            get;
        }

        /// <summary>
        /// Возвращает сообщение об ошибке при неверных входных аргументах
        /// или при ошибке формировании результата
        /// </summary>
        [DispId(2)]
        string ErrorMessage
        {
            get;
        }

        /// <summary>
        /// Возвращает список кодов тарифных руководств
        /// </summary>
        [DispId(3)]
        CodeTariffCom[] CodeTariff
        {
            // The codes are also readable one at a time through GetCodeTariffByIdx (DispId 4),
            // with GetCodeTariffCount (DispId 5) giving their number.
            get;
        }

        /// <summary>
        /// Возвращает код тарифа по индексу
        /// </summary>
        [DispId(4)]
        CodeTariffCom GetCodeTariffByIdx(int index);

        /// <summary>
        /// Возвращает количество кодов тарифных руководств
        /// </summary>
        [DispId(5)]
        int GetCodeTariffCount();
    }
    #endregion

    #region IResultRoute
    /// <summary>
    /// Результат прохождения маршрута
    /// </summary>
    [Guid("f288d886-6561-45ff-9745-90c2ec91539c")]
    [ComVisible(true)]
    public interface IResultRoute
    {
        /// <summary>
        /// Возвращает истину, если результат успешный
        /// </summary>
        [DispId(1)]
        bool IsOk
        {
            get;
        }

        /// <summary>
        /// Возвращает сообщение об ошибке при неверных входных аргументах
        /// или при ошибке формировании результата
        /// </summary>
        [DispId(2)]
        string ErrorMessage
        {
            get;
        }

        /// <summary>
        /// Возвращает прорисовку маршрута
        /// </summary>
        [DispId(3)]
        RouteCom RouteResult
        {
            // RouteResult is a separate getter from IsOk, and the interface does not tie its value
            // to success.
            get;
        }
    }
    #endregion

    #region IResultCons
    /// <summary>
    /// Результат расчета установочной партии
    /// </summary>
    [Guid("e3b37928-d830-42df-883a-8f8ac2eb0528")]
    [ComVisible(true)]
    public interface IResultCons
    {
        /// <summary>
        /// Возвращает истину, если результат успешный
        /// </summary>
        [DispId(1)]
        bool IsOk
        {
            get;
        }

        /// <summary>
        /// Возвращает сообщение об ошибке при неверных входных аргументах
        /// или при ошибке формировании результата
        /// </summary>
        [DispId(2)]
        string ErrorMessage
        {
            get;
        }

        /// <summary>
        /// Возвращает расчет установочной партии
        /// </summary>
        [DispId(3)]
        ConsCalcResultCom ConsResult
        {
            get;
        }
    }
    #endregion
}
