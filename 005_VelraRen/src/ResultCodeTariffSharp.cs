namespace FenviTo
{
    /// <summary>
    /// Класс для хранения результатов расчета расходов по перевозке.
    /// </summary>
    public class ResultCodeTariffSharp
    {
        // Результат
        private CodeTariffSharp[] _codeTariff;

        // Результат расчета потребительских расходов
        private bool _isOk;

        // Сообщение об ошибке
        private string _errorMessage = string.Empty;

        /// <summary>
        /// Результат расчета
        /// </summary>
        public CodeTariffSharp[] CodeTariff 
        { 
            get
            {
                return _codeTariff;
            }
            
            private set
            { 
                _codeTariff = value;
            }  
        }

        /// <summary>
        /// Результат расчета потребительских расходов.
        /// </summary>
        public bool IsOk
        {
            get
            {
                // Success needs both the flag and a blank message: isOk true with the message
                // "timeout" still reads false. A null message counts as blank.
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
        internal ResultCodeTariffSharp(CodeTariffSharp[] codeTariff, bool isOk, string errorMsg)
        {
            _isOk = isOk;
            // The array is stored as given, not copied; VelraRenSharp passes null on failure.
            _codeTariff = codeTariff;
            _errorMessage = errorMsg;
        }
    }
}
