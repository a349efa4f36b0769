using System;
using System.Runtime.InteropServices;

namespace FenviTo
{
    /// <summary>
    /// Классы иерархии для формирования лога рассчета
    /// </summary>

    #region ILogUnitChildsCom
    /// <summary>
    /// Лог расчета
    /// </summary>
    [Guid("2a7904d7-e56c-4e2b-8a86-8a9afd9e721b")]
    [ComVisible(true)]
    public interface ILogUnitChildsCom
    {
        /// <summary>
        /// Лог по странам
        /// </summary>
        [DispId(1)]
        CountryUnitCom[] CountryChilds
        {
            // Every array here has an index pair below, DispIds 7–18: a Get...ByIdx and a
            // Get...Count for each of the six child kinds.
            get;
        }

        /// <summary>
        /// Тарифный результат
        /// </summary>
        [DispId(2)]
        TariffResultCom[] TariffResultChilds
        {
            get;
        }

        /// <summary>
        /// Базовый тариф
        /// </summary>
        [DispId(3)]
        TariffUnitBasicCom[] TariffBasicChilds
        {
            get;
        }

        /// <summary>
        /// Рузультат рачета тарифа
        /// </summary>
        [DispId(4)]
        TariffUnitResultCom[] TariffUnitChilds
        {
            get;
        }

        /// <summary>
        /// Расчетное значение коэффициента/еттариф/значение с учетом округления
        /// </summary>
        [DispId(5)]
        CoeffValueUnitCom[] CoeffValueUnitChilds
        {
            get;
        }

        /// <summary>
        /// Коэффициент
        /// </summary>
        [DispId(6)]
        CoeffUnitCom[] CoeffUnitChilds
        {
            get;
        }

        /// <summary>
        /// Получить страну по индексу
        /// </summary>
        [DispId(7)]
        CountryUnitCom GetCountryChildByIdx(int index);

        /// <summary>
        /// Получить количество стран
        /// </summary>
        [DispId(8)]
        int GetCountryChildCount();

        /// <summary>
        /// Получить результат тарифа по индексу
        /// </summary>
        [DispId(9)]
        TariffResultCom GetTariffResultChildByIdx(int index);

        /// <summary>
        /// Получить количество результатов тарифов
        /// </summary>
        [DispId(10)]
        int GetTariffResultChildCount();

        /// <summary>
        /// Получить базовый тариф по индексу
        /// </summary>
        [DispId(11)]
        TariffUnitBasicCom GetTariffBasicChildByIdx(int index);

        /// <summary>
        /// Получить количество базовых тарифов
        /// </summary>
        [DispId(12)]
        int GetTariffBasicChildCount();

        /// <summary>
        /// Получить рузультат рачета тарифа по индексу
        /// </summary>
        [DispId(13)]
        TariffUnitResultCom GetTariffUnitChildByIdx(int index);

        /// <summary>
        /// Получить количество рузультатов рачета тарифа
        /// </summary>
        [DispId(14)]
        int GetTariffUnitChildCount();

        /// <summary>
        /// Получить расчетное значение коэффициента/еттариф/значение с учетом округления по индексу
        /// </summary>
        [DispId(15)]
        CoeffValueUnitCom GetCoeffValueUnitChildByIdx(int index);

        /// <summary>
        /// Получить количество расчетных значений коэффициента/еттариф/значение с учетом округления
        /// </summary>
        [DispId(16)]
        int GetCoeffValueUnitChildCount();

        /// <summary>
        /// Получить коэффициент по индексу
        /// </summary>
        [DispId(17)]
        CoeffUnitCom GetCoeffUnitChildByIdx(int index);

        /// <summary>
        /// Получить количество коэффициентов
        /// </summary>
        [DispId(18)]
        int GetCoeffUnitChildCount();
    }
    #endregion

    #region ILogUnitResultCom
    /// <summary>
    /// Лог по результатам
    /// </summary>
    public interface ILogUnitResultCom
    {
        /// <summary>
        /// Комментарий
        /// </summary>
        [DispId(1)]
        string Comment
        {
            // Comment (DispId 1) and Childs (DispId 2) carry the same DispIds in every log node
            // interface in this file. A late-bound client can therefore read any node by these two
            // numbers without knowing its type.
            get;
        }

        /// <summary>
        /// Дочерние элементы
        /// </summary>
        [DispId(2)]
        LogUnitChildsCom Childs
        {
            // The node interfaces in this file each expose Childs again, and Childs holds arrays
            // of nodes, so the log nests and reading it in full is recursive.
            get;
        }
    }
    #endregion

    #region ITariffResultCom
    /// <summary>
    /// Тарифный результат
    /// </summary>
    [Guid("1258f5f2-1eba-4c81-9eb3-46851481f3c1")]
    [ComVisible(true)]
    public interface ITariffResultCom
    {
        /// <summary>
        /// Комментарий
        /// </summary>
        [DispId(1)]
        string Comment
        {
            get;
        }


        /// <summary>
        /// Дочерние элементы
        /// </summary>
        [DispId(2)]
        LogUnitChildsCom Childs
        {
            get;
        }

        /// <summary>
        /// Тариф
        /// </summary>
        [DispId(3)]
        CostValueCom Tariff
        {
            // Tariff and TariffUnit (DispId 7) are both CostValueCom, so the tariff and the rate
            // come back as separate values.
            get;
        }

        /// <summary>
        /// 	Единица измерения веса
        /// </summary>
        [DispId(4)]
        int Measure1
        {
            get;
        }

        /// <summary>
        /// Единица измерения расстояния
        /// </summary>
        [DispId(5)]
        int Measure2
        {
            get;
        }

        /// <summary>
        /// Строчное значение целевой единицы измерения
        /// </summary>
        [DispId(6)]
        string  MeasureText
        {
            get;
        }

        /// <summary>
        /// Ставка
        /// </summary>
        [DispId(7)]
        CostValueCom TariffUnit
        {
            get;
        }

    }
    #endregion

    #region ITariffUnitBasicCom
    /// <summary>
    /// Базовый тариф
    /// </summary>
    [Guid("5bf7b644-8041-4a54-892e-3e798c26b279")]
    [ComVisible(true)]
    public interface ITariffUnitBasicCom
    {
        /// <summary>
        /// Комментарий
        /// </summary>
        [DispId(1)]
        string Comment
        {
            get;
        }

        /// <summary>
        /// Дочерние элементы
        /// </summary>
        [DispId(2)]
        LogUnitChildsCom Childs
        {
            get;
        }

        /// <summary>
        /// Наименование маршрута 
        /// </summary>
        [DispId(3)]
        string Name
        {
            get;
        }

        /// <summary>
        /// Единица измерения расстояния
        /// </summary>
        [DispId(4)]
        int Measure1
        {
            get;
        }

        /// <summary>
        /// Единица измерения расстояния, в знаменателе которой стоит вес
        /// </summary>
        [DispId(5)]
        int Measure2
        {
            get;
        }

        /// <summary>
        /// Строчное значение целевой единицы измерения
        /// </summary>
        [DispId(6)]
        string MeasureText
        {
            get;
        }

        /// <summary>
        /// Код типа валюты
        /// </summary>
        [DispId(7)]
        int TariffBasicCurrencyCode
        {
            get;
        }

        /// <summary>
        /// Значение базового тарифа
        /// </summary>
        [DispId(8)]
        double TariffBasicValue
        {
            // A double, unlike the float weights on IWagonCom, so about 15–16 significant digits
            // survive.
            get;
        }

        /// <summary>
        /// задаваемая формула
        /// </summary>
        [DispId(9)]
        string Formula
        {
            // The formula is returned as text, and nothing in this interface evaluates it.
            get;
        }
    }
    #endregion

    #region ITariffUnitResultCom
    /// <summary>
    /// Рузультат рачета тарифа по документам
    /// </summary>
    [Guid("ab243edd-28c9-4e1a-858d-de7948aaf40d")]
    [ComVisible(true)]
    public interface ITariffUnitResultCom
    {
        /// <summary>
        /// Комментарий
        /// </summary>
        [DispId(1)]
        string Comment
        {
            get;
        }

        /// <summary>
        /// Дочерние элементы
        /// </summary>
        [DispId(2)]
        LogUnitChildsCom Childs
        {
            get;
        }

        /// <summary>
        /// Тариф
        /// </summary>
        [DispId(3)]
        CostValueCom Tariff
        {
            get;
        }

        /// <summary>
        /// 	Единица измерения веса
        /// </summary>
        [DispId(4)]
        int Measure1
        {
            get;
        }

        /// <summary>
        /// Единица измерения расстояния
        /// </summary>
        [DispId(5)]
        int Measure2
        {
            get;
        }

        /// <summary>
        /// Строчное значение целевой единицы измерения
        /// </summary>
        [DispId(6)]
        string MeasureText
        {
            get;
        }

        /// <summary>
        /// Ставка
        /// </summary>
        [DispId(7)]
        CostValueCom TariffUnit
        {
            get;
        }

        /// <summary>
        /// Схема размещения вагонов 
        /// </summary>
        [DispId(8)]
        string Schema
        {
            get;
        }

         /// <summary>
        /// Подвид схемы размещения вагонов 
        /// </summary>
        [DispId(9)]
        string SubSchema
        {
            get;
        }

        /// <summary>
        /// Наименование схемы размещения
        /// </summary>
        [DispId(10)]
        string SchemName
        {
            get;
        }

        /// <summary>
        /// Количество вагонов в составе
        /// </summary>
        [DispId(13)]
        int WagonCount
        {
            // WagonCount follows SchemName (DispId 10) at DispId 13. DispIds only have to be
            // unique, not consecutive.
            get;
        }

        /// <summary>
        /// Количество контейнеров на платформе
        /// </summary>
        [DispId(14)]
        int ContainerCount
        {
            get;
        }

        /// <summary>
        /// Расчетная масса
        /// </summary>
        [DispId(15)]
        double WagonCalcWeight
        {
            // Calculated mass and actual mass (WagonCargoWeight, DispId 16) are kept apart, and
            // both are double.
            get;
        }

        /// <summary>
        /// Фактическая масса
        /// </summary>
        [DispId(16)]
        double WagonCargoWeight
        {
            get;
        }
 
        /// <summary>
        /// Код типа валюты
        /// </summary>
        [DispId(17)]
        int BasicTariffCurrencyCode
        {
            get;
        }

        /// <summary>
        /// Базовый тариф
        /// </summary>
        [DispId(18)]
        double BasicTariffValue
        {
            // Read together with BasicTariffCurrencyCode (DispId 17), because the value alone
            // carries no currency.
            get;
        }

        /// <summary>
        /// Признак тарифа по ТТ
        /// </summary>
        [DispId(19)]
        bool IsByTariffGuide
        {
            // Under COM a bool is marshaled as VARIANT_BOOL by default, so clients see true as -1,
            // not 1.
            get;
        }
    }
    #endregion

    #region ILogBuilderCom
    /// <summary>
    /// Интерфейс для формирования лога расчета для других продуктов
    /// </summary>
    [Guid("5c98c18d-e51c-4545-8f7d-a7aa6a858825")]
    [ComVisible(true)]
    public interface ILogBuilder
    {
        /// <summary>
        /// Построить лог
        /// </summary>
        [DispId(1)]
        string BuildLog(ConsCalcResultCom consRes);

        /// <summary>
        /// BuildLog returns only the string. Success and the error text come from IsOk and
        /// ErrorMsg, which the caller reads after the call.
        /// </summary>
        [DispId(2)]
        bool IsOk
        {
            get;
        }

        [DispId(3)]
        string ErrorMsg
        {
            get;
        }
    }
    #endregion
}
