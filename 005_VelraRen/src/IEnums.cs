using System;

namespace FenviTo
{
    /// <summary>
    /// коды нормирующих документов
    /// </summary>
    enum  NormDocEnum
    {
        /// <summary>
        /// Ставка МТТ ТРАНСПОРТ (О_О) 
        /// </summary>
        MTT_TP		 = 3,

        /// <summary>
        /// Ставка ЕТТ ТРАНСПОРТ 
        /// </summary>
        ETT_TP       = 4,

        /// <summary>
        /// Правила 10/01 (Пр 10/01)
        /// </summary>
        PR_10_01 	 = 5,

        /// <summary>
        /// Тариф транспортный
        /// </summary>
        TP		 = 6,

        /// <summary>
        /// Матрица тарифных тавок МТТ (ЖД)
        /// </summary>
        MTT = 7,

        /// <summary>
        /// Ставка МТТ (ЖД) (взвешивание)
        /// </summary>
        MTT_VES = 8,

        /// <summary>
        /// Пр 10/01 с основным железнодорожным документом
        /// </summary>
        PR_10_01_ONE = 8,

        /// <summary>
        /// Пр 10/01 с одним основным и одним вспомогательным 
        /// железнодорожным документом
        /// </summary>
        PR_10_01_DOUBLE = 9,

        /// <summary>
        /// Ставка Матрица тарифных ставок МТТ (ЖД)
        /// </summary>
        MTT_RU = 10,

        MTT_LAT = 11,

        SUR		 = 15,

        FORMULA_DOUBLE = 19,

        FIND_TABLE   = 20,

        BASE_NOT_FOUND = 99,
    }

    /// <summary>
    /// Результат расчета
    /// </summary>
    enum ResultCalculationEnum
    {
        /// <summary>
        /// Результат расчета нормальный
        /// </summary>
        Ok					 = 0,

        /// <summary>
        /// Выбранные параметры не прошли проверку
        ///</summary>
        ErrorValidate		 = 1,

        /// <summary>
        /// Результат расчета с ошибкой
        /// </summary>
        ErrorFault			 = 2,

        /// <summary>
        /// Неверные входные данные
        /// </summary>
        ErrorInParameters    = 3,

         /// <summary>
        /// Не найдены необходимые данные
        /// </summary>
        ErrorRequiredDataNotFound = 4,

        /// <summary>
        /// Произошло необработанное системное исключение
        /// </summary>
        ErrorInnerException  = 5,

        /// <summary>
        /// Не поддерживается
        /// </summary>
        ErrorNotSupported    = 6,

        /// <summary>
        /// Ошибка коммуникации с сервисом
        /// </summary>
        ErrorCommunication   = 7,

        /// <summary>
        /// Рузльзатт расчета не получен
        /// </summary>
        ErrorResultIsNull     = 8,
    }

    /// <summary>
    /// Результат обращения к сервису прогрузки
    /// </summary>
    [Flags]
    public enum NotificationCategoryEnum
    {
        /// <summary>
        /// Сообщений нет
        /// </summary>
        Empty       = 0,

        /// <summary>
        /// Информационное сообщение
        /// </summary>
        Info        = 1,

        /// <summary>
        /// Предупреждение</summary>
        Warning     = 2,

        /// <summary>
        /// Info, Warning and Demo use bits 0–2, while Critical (0x100) and Fatal (0x200) sit in the
        /// high byte. One value can therefore carry both kinds, e.g. Warning | Fatal = 514.
        /// </summary>
        Demo        = 4,

        /// <summary>
        /// Unknown is 0xFF00 (65280) and covers bits 8–15, which include Critical and Fatal. A test
        /// such as (value &amp; Unknown) != 0 is therefore also true for a value with only Critical
        /// set.
        /// </summary>
        Critical    = 256,
 
        /// <summary>
        /// Сообщение об обнаружении фатальной ошибки
        /// </summary>
        Fatal       = 512,
      
        /// <summary>
        /// Неизвестной категории сообщений
        /// </summary>
        Unknown     = 0xFF00,
    }

    /// <summary>
    /// Единицы измерения
    /// </summary>
    public enum MeasureUnitEnum
    {
        /// <summary>
        /// Plain codes, not flags. NONE = 0 is also the default of an unset field of this type.
        /// </summary>
        NONE = 0,
        T = 1,
        L = 2,
        KM = 3,
        WG = 4,
        CNT = 5,
        AX = 6,
        DAY = 7,
        BR = 8,
        FRC = 9,
        PR = 10,
        DOC = 11,
        OTPR = 12,
        SECT = 13,
        HOUR = 14,
    }

    /// <summary>
    /// Тип собственности
    /// </summary>
    public enum OwnershipTypeEnum
    {
        Common = 0,
        Owner = 1,
        Rent = 2,
    }

    /// <summary>
    /// Типы почты
    /// </summary>
    public enum PostsTypeEnum
    {
        /// <summary>
        /// These are powers of two without [Flags]. OR-ed values still work as numbers, but
        /// ToString prints a combination such as 3 as the number "3" rather than as names.
        /// </summary>
        Auto = 0,
        PostInternal = 1,
        PostTaTa = 2,
        Post3Ta = 4,
        Post33 = 8,
    }

    /// <summary>
    /// Назначение использования вагона
    /// </summary>
    [Flags]
    public enum PurposeWagonUsing
    {
        /// <summary>
        /// Default is -1, which has every bit set in two's complement. Any value OR-ed with it
        /// stays -1, and Default.HasFlag(x) is true for every x. For Empty (0) the opposite holds:
        /// x.HasFlag(Empty) is always true.
        /// </summary>
        Default = -1,
        Empty = 0,
        WithCargo = 1,
        WithContainers = 2,
        WithFrame = 4,
        BuffersWagon = 8,
        WithEscorts = 32,
        ForLoading = 256,
        FromUnloading = 512,
        ForRepaire = 1024,
        ForRepairePlan = 2048,
        ForScrapMetal = 4096,
        NewWagon = 8192,
        CargoRsAxises = 16384,
        /// <summary>
        /// Other, Dragging and NonDragging take bits 23, 24 and 25 (1 &lt;&lt; 23 = 8388608).
        /// </summary>
        Other = 8388608,
        Dragging = 16777216,
        NonDragging = 33554432,
    }

    /// <summary>
    /// Основание расчета
    /// </summary>
    [Flags]
    public enum ReasonCalculationEnum
    {
        DirectRoute = 1,
        BackRoute = 2,
        WagonsSupply = 4,
        /// <summary>
        /// 7 = DirectRoute | BackRoute | WagonsSupply (1 | 2 | 4), so All is exactly the three
        /// bases together.
        /// </summary>
        All = 7,
    }

    /// <summary>
    /// Спец условия убывания
    /// </summary>
    enum SpecialRateEnum
    {
        None = 0,
        /// <summary>
        /// Not flags: WithoutModifyPrimary (7) is its own code, not WithoutModify (6) combined with
        /// another named value.
        /// </summary>
        WithoutModify = 6,
        WithoutModifyPrimary = 7
    }

    /// <summary>
    /// Замещения вагона
    /// </summary>
    public enum SubstitutionEnum
    {
        None = 0,
        RefInsteadCoveredRequest = 1,
        RefInsteadCoveredPlan = 2,
        RefInsteadThermos = 4,
        ThermosInsteadCoveredPlan = 8,
        SpecialInsteadCoveredPlan = 16,
    }

    /// <summary>
    /// Вид сообщения в котором перемещается груз
    /// </summary>
    public enum TransportationKindEnum
    {
        Auto = 0,
        /// <summary>
        /// Values descend from 128 to 16 in powers of two, and Auto (0) is the default of an unset
        /// field.
        /// </summary>
        Normal = 128,
        Transit = 64,
        Exports = 32,
        Imports = 16,
    }

    /// <summary>
    /// Список кодов математических операций
    /// </summary>
    enum MathOperationEnum
    {
        /// <summary>
       /// Без операции
       /// </summary>
        None = 0,

        /// <summary>
        /// Сложить 
        /// </summary>
        Add = 1,

        /// <summary>
        /// Вычесть 
        /// </summary>
        Sub = 2,

         /// <summary>
        ///Перемножить 
        /// </summary>
        Mul = 3,

         /// <summary>
        ///Поделить 
        /// </summary>
        Div = 4,

         /// <summary>
        ///Округлить в большую сторону 
        /// </summary>
        Up = 5,
        /// <summary>
        ///Округлить в меньшую сторону
        /// </summary>
        Down = 6,
    }

    /// <summary>
    /// Результат подготета консолидации при разных параметрах
    /// </summary>
    [Flags]
    enum WagonsSetReasonEnum
    {
        /// <summary>
        /// Вагоны одного типа
        /// </summary>
        MainGroup       = 0,
        /// <summary>
        /// Wagon differences use bits 0–2, container differences bits 4–5 and cargo differences
        /// bits 8–9, so one value can record several reasons. A set differing in wagon type and
        /// cargo type is 1 | 512 = 513. MainGroup (0) means no bit is set.
        /// </summary>
        WagonTypeDiff   = 1,
        WagonBelongingDiff = 2,
        WagonExcortDiff = 4,

        ContainerTypeDiff = 16,
        ContainerBelongingDiff = 32,

        CargoRealWeightDiff = 256,
        CargoTypeDiff = 512
    }
}
