using System;
using LordaLia.Tariff.TariffProviderContracts;

namespace FenviTo
{
    /// <summary>
    /// Сегмента маршрута между станциями.
    /// </summary>
    public class RouteTraceSharp
    {
        // Станция
        private StationSharp _station;

        // Расстояние до следующей
        private Int32 _distance;

        /// <summary>
        /// Станция.
        /// </summary>
        public StationSharp Station
        {
            // Station stays null until assigned.
            get
            {
                return _station;
            }
            
            internal set
            {
                _station = value;
            }
        }

        /// <summary>
        /// Расстояние до следующей.
        /// </summary>
        public Int32 Distance
        {
            // Distance to the next station in the trace; zero until assigned.
            get
            {
                return _distance;
            }
            
            internal set
            {
                _distance = value;
            }
        }
    }
}
