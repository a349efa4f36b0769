using System;

namespace LordaLia.Tariff.TariffProviderContracts
{
    /// <summary>
    /// Уровень информативности
    /// </summary>
    [Flags]
    public enum FormViewEnum
    {
        None = 0,

        /// <summary>
        /// 3. Краткое описание
        /// </summary>
        Short = 1,


        Full = 2,

        /// <summary>
        /// All equals Short | Full (1 | 2 = 3).
        /// </summary>
        All = 3
    }

    /// <summary>
    /// Shortest is 0, so an unset or missing TypeFormation reads as Shortest.
    /// </summary>
    public enum FormationPlanEnum
    {
        Shortest = 0,

        Wagon = 1,

        LargeContainer = 2,

        MiddleContainer = 3
    }

    public enum DispatchTypeEnum
    {
        /// <summary>
        /// With Empty, Consignment.GetCargoTotalWeight returns 0 without reading any wagons.
        /// </summary>
        Empty = 0,

        /// <summary>
        /// Вагоны – на станциях отправления и назначении выдаются и сдаются вагоны,
        /// срочность доставки
        /// </summary>
        Wagonload = 1,

        /// <summary>
        /// Контейнеры с доставкой от/до склада заказчика,
        /// срочность доставки
        /// </summary>
        Containerload = 2,

        /// <summary>
        /// Позаказные от 5-и вагонов 
        /// </summary>
        Small = 3
    }

    public enum DispatchComeBackEnum
    {
        /// <summary>
        /// Обратная перевозка отсутствует
        /// </summary>
        None = 0,

        /// <summary>
        /// Обратная перевозка присутствует
        /// </summary>
        All = 1,

        /// <summary>
        /// Присутствует только обратная перевозка со специального вагона
        /// </summary>
        ExceptCommon = 2
    }

    /// <summary>
    /// No member is 0, so default(DispatchSpeedEnum) or a missing serialized value matches no named
    /// value. DispatchParameters starts at Freight for this reason.
    /// </summary>
    public enum DispatchSpeedEnum
    {
        /// <summary>
        /// Стандартная доставка
        /// </summary>
        Freight = 1,

        /// <summary>
        /// Ускоренный (cкоростной) контейнерный поезд за 3-5 суток 
        /// </summary>
        High = 2,

        /// <summary>
        /// Cкорый – для пассажирских вагонов
        /// </summary>
        Passenger = 3
    }

    /// <summary>
    /// Common is 0, so it is the value an unset field gets.
    /// </summary>
    public enum OwnershipTypeEnum
    {
        /// <summary>
        /// Рабочий парк РЖД
        /// </summary>
        Common = 0,

        /// <summary>
        /// Собственный узкий парк клиента
        /// </summary>
        Owner = 1,

        /// <summary>
        /// Арендованный парк
        /// </summary>
        Rent = 2
    }
}
