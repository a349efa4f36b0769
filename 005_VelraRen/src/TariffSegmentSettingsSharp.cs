using System;

namespace FenviTo
{
    /// <summary>
    /// Класс описывает настройки тарифных расстояний для сегментов по АО дирекциям.
    /// </summary>
    /// <remarks>Если задан TariffLenght и PostType, то TransportationKind сбрасывается (=Normal).</remarks>
    public class TariffSegmentSettingsSharp
    {
        /// <summary>
        /// Внутренний идентификатор по АО.
        /// </summary>
        public Int32 RwAdminId { get; set; }
        /// <summary>
        /// Протяженность сегмента.
        /// </summary>
        public Int32 TariffLenght { get; set; }
        /// <summary>
        /// Признак расчета через станции портовых терминалов.
        /// </summary>
        public PostsTypeEnum PostType { get; set; }
        /// <summary>
        /// Признак транспортировки составом или грузом.
        /// </summary>
        public TransportationKindEnum TransportationKind { get; set; }
    }
}
