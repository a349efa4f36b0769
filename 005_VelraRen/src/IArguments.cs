using System;
using System.Runtime.InteropServices;

namespace FenviTo
{
    #region IRouteCom
    /// <summary>
    /// Класс для маршрута
    /// </summary>
    [Guid("31770d48-3d53-49fb-bb28-8a7eaddbba60")]
    [ComVisible(true)]
    public interface IRouteCom
    {
        /// <summary>
        /// Заголовок маршрута
        /// </summary>
        [DispId(1)]
        RouteHeaderCom Header
        {
            // Getter only, so COM clients can read the header but cannot replace it through this
            // interface. DispId 1 is the number late-bound callers use, and renumbering any DispId
            // here breaks callers built against it.
            get;
        }

        /// <summary>
        /// Длина маршрута
        /// </summary>
        [DispId(2)]
        int RouteLength
        {
            get;
        }

        /// <summary>
        /// Тарифная длина 
        /// </summary>
        [DispId(3)]
        int RouteTariffLength
        {
            get;
        }

        /// <summary>
        /// Массив следования поездов по маршруту
        /// </summary>
        [DispId(4)]
        RouteTraceCom[] RouteTrace
        {
            // The same trace elements are also reachable one at a time through GetRouteTraceByIdx
            // (DispId 6), with GetRouteTraceCount (DispId 7) giving their number.
            get;
        }

        /// <summary>
        /// Сегменты маршрута с различием дорог администраторов
        /// </summary>
        [DispId(5)]
        RouteSegmentCom[] RwAdminsSegments
        {
            // Segments have the same index pair: GetRwAdminsSegmentByIdx (DispId 8) and
            // GetRwAdminsSegmentCount (DispId 9).
            get;
        }

        /// <summary>
        /// Получить элемент трассы маршрута
        /// </summary>
        [DispId(6)]
        RouteTraceCom GetRouteTraceByIdx(int index);

        /// <summary>
        /// Получить количество элементов трассы маршрута
        /// </summary>
        [DispId(7)]
        int GetRouteTraceCount();

        /// <summary>
        /// Получить элемент сегмента
        /// </summary>
        [DispId(8)]
        RouteSegmentCom GetRwAdminsSegmentByIdx(int index);

        /// <summary>
        /// Получить количество элементов сегментов
        /// </summary>
        [DispId(9)]
        int GetRwAdminsSegmentCount();
    }
    #endregion

    #region IRouteConsCom
    /// <summary>
    /// Класс для маршрута в прямом и обратном направлении
    /// </summary>
    [Guid("4672338a-bbe9-4222-ac82-3e9011896501")]
    [ComVisible(true)]
    public interface IRouteConsCom
    {
        /// <summary>
        /// Заголовок маршрута
        /// </summary>
        [DispId(1)]
        RouteHeaderCom Header
        {
            get;
        }

        /// <summary>
        /// Прямой маршрут
        /// </summary>
        [DispId(3)]
        RouteCom RouteTo
        {
            // RouteTo and RouteBack are typed as the concrete RouteCom, not as IRouteCom, so a COM
            // client receives that type for each direction.
            get;
        }

        /// <summary>
        /// Обратный маршрут
        /// </summary>
        [DispId(4)]
        RouteCom RouteBack
        {
            get;
        }
    }
    #endregion

    #region IRouteHeaderCom
    /// <summary>
    /// Класс для заголовка маршрута
    /// </summary>
    [Guid("cb092d64-3370-4cbc-9d1a-2ff766629462")]
    [ComVisible(true)]
    public interface IRouteHeaderCom
    {
        /// <summary>
        /// Станция отправления
        /// </summary>
        [DispId(1)]
        StationCom StationFrom
        {
            get;
            set;
        }

        /// <summary>
        /// Станция назначения
        /// </summary>
        [DispId(2)]
        StationCom StationTo
        {
            get;
            set;
        }

        /// <summary>
        /// Станции следования
        /// </summary>
        [DispId(3)]
        StationCom[] StationsVia
        {
            // Via stations can be written three ways. This setter replaces the whole array.
            // SetStationsVia (DispId 10) takes the array by ref, so it is marshaled in both
            // directions. SetStationsViaByIdx (DispId 12) writes a single element.
            get;
            set;
        }

        /// <summary>
        /// Тип маршрутообразования (мн./од. план.,мн./од. заявка)
        /// </summary>
        [DispId(4)]
        int TypeFormation
        {
            // A plain int code, and the interface itself puts no range on it.
            get;
            set;
        }

        /// <summary>
        /// Код страны отправления
        /// </summary>
        [DispId(5)]
        int CountrySourceCode
        {
            get;
            set;
        }

        /// <summary>
        /// Код страны назначения
        /// </summary>
        [DispId(6)]
        int CountryTargetCode
        {
            get;
            set;
        }

        /// <summary>
        /// Станция обратного маршрута
        /// </summary>
        [DispId(8)]
        StationCom StationToBack
        {
            // StationToBack uses DispId 8 while CountryTargetCode uses 6. DispIds only have to be
            // unique within the interface, not consecutive.
            get;
            set;
        }

        /// <summary>
        /// Настройки изменения тарифа для сегментов при надвигках, в том числе локальноподходящих
        /// </summary>
        [DispId(9)]
        TariffSegmentSettingsCom[] TariffSegmentSettings
        {
            // Besides this setter, the settings can be written whole through
            // SetTariffSegmentSettings (DispId 14) or per element through
            // SetTariffSegmentSettingstByIdx (DispId 15). GetTariffSegmentSettingsLenghtCount
            // (DispId 17) gives their number.
            get;
            set;
        }

        /// <summary>
        /// Установить станции следования
        /// </summary>
        [DispId(10)]
        void SetStationsVia(ref StationCom[] stations);

        /// <summary>
        /// Получить станцию следования по индексу
        /// </summary>
        [DispId(11)]
        StationCom GetStationsViaByIdx(int index);

        /// <summary>
        /// Задать станцию следования по индексу
        /// </summary>
        [DispId(12)]
        void SetStationsViaByIdx(int index, ref StationCom stations);

        /// <summary>
        /// Получить количество станций следования
        /// </summary>
        [DispId(13)]
        int GetStationsViaCount();

        /// <summary>
        /// Задать массив настроек изменения тарифа для сегментов 
        /// при надвигках, в том числе локальноподходящих
        /// </summary>
        [DispId(14)]
        void SetTariffSegmentSettings(ref TariffSegmentSettingsCom[] lenght);

        /// <summary>
        /// Задать настройку изменения тарифа для сегмента
        /// при надвигках, в том числе локальноподходящих по индек
        /// </summary>
        [DispId(15)]
        void SetTariffSegmentSettingstByIdx(int index, ref TariffSegmentSettingsCom item);

        /// <summary>
        /// Получить настройку изменения тарифа для сегмента
        /// при надвигках, в том числе локальноподходящих по индекс
        /// </summary>
        [DispId(16)]
        TariffSegmentSettingsCom GetTariffSegmentSettingsByIdx(int index);

        /// <summary>
        /// Получить количество настроек изменения тарифа для сегментов 
        /// при надвигках, в том числе локальноподходящих
        /// </summary>
        [DispId(17)]
        int GetTariffSegmentSettingsLenghtCount();
    }
    #endregion

    #region IRouteSegmentCom
    /// <summary>
    /// Класс для сегментов маршрута с различием дорог администраторов
    /// </summary>
    [Guid("68cdf862-efee-4b9e-920a-dadc7c2e067c")]
    [ComVisible(true)]
    public interface IRouteSegmentCom
    {
        /// <summary>
        /// код первой ст сегмента
        /// </summary>
        [DispId(1)]
        int FirstStationEsr
        {
            // Segment station codes are plain ints, the same type as IStationCom.ESR.
            get;
        }

        /// <summary>
        /// код последней ст сегмента
        /// </summary>
        [DispId(2)]
        int LastStationEsr
        {
            get;
        }

        /// <summary>
        /// расстояние сегмента
        /// </summary>
        [DispId(3)]
        int RealLength
        {
            // RealLength and TariffLength (DispId 4) are separate values for the same segment, and
            // the interface does not require them to be equal.
            get;
        }

        /// <summary>
        /// тарифное расстояние сегмента
        /// </summary>
        [DispId(4)]
        int TariffLength
        {
            get;
        }

        /// <summary>
        /// Тип почты (для французских сегментов)
        /// </summary>
        [DispId(5)]
        int PostType
        {
            // PostType and TransportationKind are exposed as int, not as an enum, so late-bound
            // clients get the raw number.
            get;
        }

        /// <summary>
        /// Вид сообщения в котором перемещается груз (для польских сегментов)
        /// </summary>
        [DispId(6)]
        int TransportationKind
        {
            get;
        }

        /// <summary>
        /// Идентификатор дороги администратора первой станции сегмента
        /// </summary>
        [DispId(7)]
        int FirstStationRwAdminId
        {
            get;
        }

        /// <summary>
        /// Идентификатор дороги администратора последней станции сегмента
        /// </summary>
        [DispId(8)]
        int LastStationRwAdminId
        {
            get;
        }
    }
    #endregion

    #region IRouteTraceCom
    /// <summary>
    /// Класс для трассы маршрута
    /// </summary>
    [Guid("39438e72-10c1-4f38-bce0-13d3fcf1d39e")]
    [ComVisible(true)]
    public interface IRouteTraceCom
    {
        /// <summary>
        /// код станции, с которой начинается проделанное поездом
        /// расстояние
        /// </summary>
        [DispId(1)]
        int ESR
        {
            get;
        }

        /// <summary>
        /// расстояние (Dline), проделанное поездом после последней
        /// технологической станции
        /// </summary>
        [DispId(2)]
        int Distance
        {
            // An int, so the distance is always a whole number.
            get;
        }

        /// <summary>
        /// Идентификатор дороги администратора станции
        /// </summary>
        [DispId(3)]
        int RwAdminId
        {
            get;
        }
    }
    #endregion

    #region IWagonCom
    /// <summary>
    /// Класс для вагона
    /// </summary>
    [Guid("1973bfdd-32a4-4d9e-a8cc-abc31b954ba9")]
    [ComVisible(true)]
    public interface IWagonCom
    {
        /// <summary>
        /// Тип вагона
        /// </summary>
        [DispId(1)]
        RsTypeCom RsType
        {
            get;
            set;
        }

        /// <summary>
        /// Принадлежность вагона
        /// </summary>
        [DispId(2)]
        int RwAdminId
        {
            get;
            set;
        }

        /// <summary>
        /// Собственность вагона 
        /// </summary>
        [DispId(3)]
        int Ownership
        {
            get;
            set;
        }

        /// <summary>
        /// Фактическая грузоподъемность вагона
        /// </summary>
        [DispId(4)]
        float RealFreightCapacity
        {
            // A float has single precision, about seven significant digits, so a value such as
            // 68.35 is held as the nearest binary approximation, not exactly.
            get;
            set;
        }

        /// <summary>
        /// Инвентарный номер вагона
        /// </summary>
        [DispId(5)]
        string Number
        {
            get;
            set;
        }

        /// <summary>
        /// Перевозимые грузы
        /// </summary>
        [DispId(6)]
        CargoCom[] Cargoes
        {
            // Cargoes can also be set through SetCargoes (DispId 17), with the array passed by
            // ref, or per element through SetCargoByIdx (DispId 23).
            get;
            set;
        }

        /// <summary>
        /// Фактическая осность вагона
        /// </summary>
        [DispId(7)]
        int Axis
        {
            get;
            set;
        }

        /// <summary>
        /// Количество сопровождающих поездную бригаду
        /// </summary>
        [DispId(8)]
        int EscortCount
        {
            get;
            set;
        }

        /// <summary>
        /// Замещения вагона запрашиваемым
        /// </summary>
        [DispId(9)]
        int Substitution
        {
            get;
            set;
        }

        /// <summary>
        /// Негабаритность вагона 
        /// </summary>
        [DispId(10)]
        int[] WagonOversize
        {
            // COM has no overloading, so the two SetWagonOversize methods are told apart only by
            // DispId: 18 takes the array by ref and 20 takes a single int. SetEquipOversize is
            // split the same way, with 19 and 21.
            get;
            set;
        }

        /// <summary>
        /// Вес снаряженного вагона 
        /// </summary>
        [DispId(12)]
        float EquipmentWeight
        {
            // Same single-precision float as RealFreightCapacity.
            get;
            set;
        }

        /// <summary>
        /// Негабаритность снаряженного вагона
        /// </summary>
        [DispId(13)]
        int[] EquipOversize
        {
            get;
            set;
        }

        /// <summary>
        /// Назначение использования вагона
        /// </summary>
        [DispId(14)]
        int PurposeWagonUsing
        {
            get;
            set;
        }

        /// <summary>
        /// Контейнеры
        /// </summary>
        [DispId(15)]
        ContainerCom[] Containers
        {
            // Containers also have SetContainers (DispId 16) for the whole array by ref, and
            // SetContainerByIdx (DispId 26) for one element.
            get;
            set;
        }

        /// <summary>
        /// Задать массив контейнеров
        /// </summary>
        [DispId(16)]
        void SetContainers(ref ContainerCom[] containers);

        /// <summary>
        /// Задать массив грузов
        /// </summary>
        [DispId(17)]
        void SetCargoes(ref CargoCom[] cargoes);

        /// <summary>
        /// Задать массив профилей негабаритности
        /// </summary>
        [DispId(18)]
        void SetWagonOversize(ref int[] size);

        /// <summary>
        /// Задать массив профилей негабаритности снаряженного вагона
        /// </summary>
        [DispId(19)]
        void SetEquipOversize(ref int[] size);

        /// <summary>
        /// Задать массив профилей негабаритности
        /// </summary>
        [DispId(20)]
        void SetWagonOversize(int size);

        /// <summary>
        /// Задать массив профилей негабаритности снаряженного вагона
        /// </summary>
        [DispId(21)]
        void SetEquipOversize(int size);

        /// <summary>
        /// Получить груз по индексу
        /// </summary>
        [DispId(22)]
        CargoCom GetCargoByIdx(int index);

        /// <summary>
        /// Задать груз по индексу
        /// </summary>
        [DispId(23)]
        void SetCargoByIdx(int index, ref CargoCom cargo);

        /// <summary>
        /// Получить количество грузов
        /// </summary>
        [DispId(24)]
        int GetCargoCount();

        /// <summary>
        /// Получить контейнер по индексу
        /// </summary>
        [DispId(25)]
        ContainerCom GetContainerByIdx(int index);

        /// <summary>
        /// Задать контейнер по индексу
        /// </summary>
        [DispId(26)]
        void SetContainerByIdx(int index, ref ContainerCom container);

        /// <summary>
        /// Получить количество контейнеров
        /// </summary>
        [DispId(27)]
        int GetContainerCount();

        /// <summary>
        /// Получить профиль негабаритности по индексу
        /// </summary>
        [DispId(28)]
        int GetWagonOversizeByIdx(int index);

        /// <summary>
        /// Задать профиль негабаритности по индексу
        /// </summary>
        [DispId(29)]
        void SetWagonOversizeByIdx(int index, ref int oversize);

        /// <summary>
        /// Получить количество профилей негабаритности
        /// </summary>
        [DispId(30)]
        int GetWagonOversizeCount();

        /// <summary>
        /// Получить профиль негабаритности снаряженного вагона по индексу
        /// </summary>
        [DispId(31)]
        int GetEquipOversizeByIdx(int index);

        /// <summary>
        /// Задать профиль негабаритности снаряженного вагона по индексу
        /// </summary>
        [DispId(32)]
        void SetEquipOversizeByIdx(int index, ref int oversize);

        /// <summary>
        /// Получить количество профилей негабаритности снаряженного вагона
        /// </summary>
        [DispId(33)]
        int GetEquipOversizeCount();
    }
    #endregion

    #region IStationCom
    /// <summary>
    /// Класс станции
    /// </summary>
    [Guid("c6db5602-e3f4-4eeb-8a87-51c8248087d2")]
    [ComVisible(true)]
    public interface IStationCom
    {
        /// <summary>
        /// ЕСР код станции
        /// </summary>
        [DispId(1)]
        int ESR
        {
            // Both get and set are exposed, so a client can rewrite the code in place on an
            // existing station object.
            get;
            set;
        }
    }
    #endregion

    #region IRsTypeCom
    /// <summary>
    /// Класс типа вагона
    /// </summary>
    [Guid("0f1b4b0f-6f6c-47c3-bd90-7f166321650e")]
    [ComVisible(true)]
    public interface IRsTypeCom
    {
        /// <summary>
        /// Код типа вагона
        /// </summary>
        [DispId(1)]
        int RollingStockId
        {
            get;
            set;
        }
    }
    #endregion

    #region ITariffSegmentSettingsCom
    /// <summary>
    /// Класс для хранения настройки изменения тарифа 
    /// для сегментов при надвигках, в том числе локальноподходящих
    /// </summary>
    [Guid("c2d6f18e-94ae-4c8d-bbfa-5e45ade9f386")]
    [ComVisible(true)]
    public interface ITariffSegmentSettingsCom
    {
        /// <summary>
        /// Идентификатор дороги администратора
        /// </summary>
        [DispId(1)]
        int RwAdminId
        {
            get;
            set;
        }

        /// <summary>
        /// Тарифное расстояние
        /// </summary>
        [DispId(2)]
        int TariffLenght
        {
            // Late-bound clients look up this member by the name TariffLenght or by DispId 2, so
            // both the name and the number are part of the contract.
            get;
            set;
        }

        /// <summary>
        /// Тип почты
        /// </summary>
        [DispId(3)]
        int PostType
        {
            get;
            set;
        }

        /// <summary>
        /// Вид сообщения в котором перемещается груз
        /// </summary>
        [DispId(4)]
        int TransportationKind
        {
            get;
            set;
        }
    }
    #endregion
}
