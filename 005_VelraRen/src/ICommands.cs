using System;
using System.Runtime.InteropServices;

namespace FenviTo
{
    #region IVelraRenCom
    /// <summary>
    /// Интерфейс доступа к сервису расчета маршрутов и стоимости перевозок 
    /// </summary>
    [Guid("2027fc95-c861-4643-957c-e2b9878798ea")]
    [ComVisible(true)]
    public interface IVelraRenCom
    {
        /// <summary>
        /// Отсчитать стоимость перемещения
        /// </summary>
        [DispId(1)]
        ResultConsCom CalculateCons(ConsCom cons);

        /// <summary>
        /// Расчитать расстояние по заголовку маршрута 
        /// </summary>
        [DispId(2)]
        ResultRouteCom CalculateRoute(DateTime onDate, InputRouteHeaderCom routeHeader);

        /// <summary>
        /// Получить список доступных кодов тарифов
        /// </summary>
        [DispId(3)]
        ResultCodeTariffCom GetTariffCodes();

        /// <summary>
        /// Возвращает информацию о разрешенном количестве расчетов
        /// </summary>
        [DispId(4)]
        CalcCountInfoCom GetClientCalculationCount();

        /// <summary>
        /// Установить адрес сервиса для вызова методов
        /// </summary>
        [DispId(5)]
        void SetTMCalcServiceAdress(string serviceAdress);
    }
    #endregion
}
