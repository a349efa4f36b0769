namespace FenviTo
{
    /// <summary>
    /// Содержит общую информацию о числе доступных расчетов.
    /// </summary>
    public class CalcCountInfoSharp
    {
        // Признак успешного завершения запроса.
        private bool _isOk;

        // Текущее число доступных расчетов по клиентской подписке.
        private int _currentCalcCount;

        // Максимально допустимое число расчетов по клиентской подписке в текущем периоде.
        private int _maxCalcCount;

        /// <summary>
        /// Признак успешного завершения запроса.
        /// </summary>
        public bool IsOk 
        { 
            // Setters are internal, so only this assembly fills the object and callers outside
            // only read it.
            get
            {
                return _isOk;
            }
        
            internal set
            {
                _isOk = value;
            }  
        }

        /// <summary>
        /// Текущее число доступных расчетов по клиентской подписке.
        /// </summary>
        public int CurrentCalcCount 
        { 
            // Both counts stay zero if never assigned, so check IsOk before relying on them.
            get
            {
                return _currentCalcCount;
            }
        
            internal set
            {
                _currentCalcCount = value;
            }  
        }

        /// <summary>
        /// Максимально допустимое число расчетов по клиентской подписке в текущем периоде.
        /// </summary>
        public int MaximumCalcCount 
        { 
            get
            {
                return _maxCalcCount;
            }
        
            internal set
            {
                _maxCalcCount = value;
            }  
        }
    }
}
