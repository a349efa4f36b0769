namespace FenviTo
{
    /// <summary>
    /// Класс для хранения результатов расчета расходов по перевозке.
    /// </summary>
    public class ResultRouteSharp
    {
        // Результат
        private RouteSharp _routeResult;

        // Результат расчета потребительских расходов
        private bool _isOk;

        // Сообщение об ошибке
        private string _errorMessage = string.Empty;

        /// <summary>
        /// Результат расчета
        /// </summary>
        public RouteSharp RouteResult 
        { 
            get
            {
                return _routeResult;
            }
            
            private set
            { 
                _routeResult = value;
            }  
        }

        /// <summary>
        /// Результат расчета потребительских расходов.
        /// </summary>
        public bool IsOk
        {
            get
            {
                // Success needs both the flag and a blank message: isOk true with any non-blank
                // message reads false. A null message counts as blank.
                return string.IsNullOrWhiteSpace(_errorMessage) && _isOk;
            }

            private set
            {
                _isOk = value;
            }
        }

        /// <summary>
        /// Сообщение об ошибке
        /// </summary>
        public string ErrorMessage
        {
            get
            {
                return _errorMessage;
            }

            private set
            {
                _errorMessage = value;
            }
        }

        /// <summary>
        /// Конструктор.
        /// </summary>
        internal ResultRouteSharp(RouteSharp routeRes, bool isOk, string errorMsg)
        {
            _isOk = isOk;
            // VelraRenSharp passes null here on every failure path, so check IsOk before reading
            // RouteResult.
            _routeResult = routeRes;
            _errorMessage = errorMsg;
        }
    }
}
