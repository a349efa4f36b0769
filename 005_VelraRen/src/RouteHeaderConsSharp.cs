namespace FenviTo
{
    /// <summary>
    /// Заголовок маршрута перевозки.
    /// </summary>
    public class RouteHeaderConsSharp : RouteHeaderSharp
    {
        // Станция назначения возврата
        private StationSharp _stationToBack;

        /// <summary>
        /// Конструктор.
        /// </summary>
        public RouteHeaderConsSharp()
        {
            // The base constructor has already created the other stations. This adds the return
            // station, so it is not null after construction.
            _stationToBack = new StationSharp();
        }

        /// <summary>
        /// Станция назначения возврата.
        /// </summary>
        public StationSharp StationToBack 
        { 
            get
            {
                return _stationToBack;
            }
            
            set
            { 
                _stationToBack = value;
            }  
        }
    }
}
