using System;

using LordaLia.Tariff.TariffProviderContracts;

namespace FenviTo
{
    /// <summary>
    /// Маршрут перевозки потребителя.
    /// </summary>
    public class RouteConsSharp
    {
        // Заголовок
        private RouteHeaderConsSharp _header;

        // Комментарии
        private String _comments;

        // Маршрут доставки к станции погрузки
        private RouteSharp _routeSupplay;

        // Маршрут перевозки
        private RouteSharp _routeTo;

        // Маршрут возврата
        private RouteSharp _routeBack;

        /// <summary>
        /// Конструктор.
        /// </summary>
        public RouteConsSharp()
        {}

        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="header">Заголовок</param>
        public RouteConsSharp(RouteHeaderConsSharp header)
        {
            // Only the header is set; RouteSupply, RouteTo, RouteBack and Comments stay null until
            // assigned.
            _header = header;
        }

        /// <summary>
        /// Заголовок.
        /// </summary>
        public RouteHeaderConsSharp Header
        {
            // The parameterless constructor leaves Header null, unlike RouteHeaderSharp, whose
            // constructor creates its stations.
            get
            {
                return _header;
            }
            
            internal set
            {
                _header = value;
            }
        }

        /// <summary>
        /// Комментарии.
        /// </summary>
        public String Comments
        {
            get
            {
                return _comments;
            }
            
            internal set
            {
                _comments = value;
            }
        }

        /// <summary>
        /// Маршрут доставки к станции погрузки.
        /// </summary>
        public RouteSharp RouteSupply
        {
            // Delivery to the loading station, the main route and the return route are kept
            // separately, so any of them can be null on its own.
            get
            {
                return _routeSupplay;
            }
            
            internal set
            {
                _routeSupplay = value;
            }
        }
        
        /// <summary>
        /// Маршрут перевозки.
        /// </summary>
        public RouteSharp RouteTo
        {
            get
            {
                return _routeTo;
            }
            
            internal set
            {
                _routeTo = value;
            }
        }
        
        /// <summary>
        /// Маршрут возврата.
        /// </summary>
        public RouteSharp RouteBack
        {
            get
            {
                return _routeBack;
            }
            
            internal set
            {
                _routeBack = value;
            }
        }
    }
}
