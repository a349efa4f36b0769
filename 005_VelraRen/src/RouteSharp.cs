using System;
using System.Collections.Generic;

using LordaLia.Tariff.TariffProviderContracts;


namespace FenviTo
{
    /// <summary>
    /// Маршрут перевозки.
    /// </summary>
    public class RouteSharp
    {
        /// <summary>
        /// Заголовок маршрута.
        /// </summary>
        public RouteHeaderSharp Header { get; internal set; }

        /// <summary>
        /// Пробег маршрута.
        /// </summary>
        public Int32 RouteLength { get; internal set; }

        /// <summary>
        /// Пробег маршрута для расчета тарифа за перевозку.
        /// </summary>
        public Int32 RouteTariffLength { get; internal set; }

        /// <summary>
        /// След маршрута между станциями
        /// </summary>
        public List<RouteTraceSharp> RouteTrace { get; internal set; }

        /// <summary>
        /// Сегменты по АО дирекциям станций.
        /// </summary>
        public List<RouteSegmentSharp> RwAdminsSegments { get; internal set; }

        /// <summary>
        /// Конструктору.
        /// </summary>
        public RouteSharp()
        {
            // Header and both lists are created here, so readers meet no null right after
            // construction; the internal setters may still replace them.
            Header          = new RouteHeaderSharp();        
            RouteTrace      = new List<RouteTraceSharp>();
            RwAdminsSegments = new List<RouteSegmentSharp>();
        }
    }
}
