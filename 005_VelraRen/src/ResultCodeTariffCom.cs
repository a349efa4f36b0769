/*
 * Wraps a list of tariff codes together with a success flag and an error message, all supplied by
 * the internal constructor. The codes are read through a null-safe index getter and count.
 */
using System;
using System.Runtime.InteropServices;

namespace FenviTo
{
    [Guid("20112ae1-2bc1-4eaa-a2d5-08c98fb52381")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class ResultCodeTariffCom : IResultTariff
    {
        private CodeTariffCom[] _codeTariff;
        private bool _isOk;
        private string _errorMessage = string.Empty;

        public CodeTariffCom[] CodeTariff { get { return _codeTariff; } }

        /// <summary>
        /// Success needs both the flag and a blank message, so isOk true with a non-empty error
        /// text still reads as failed. A null message counts as blank.
        /// </summary>
        public bool IsOk
        {
            get { return  string.IsNullOrWhiteSpace(_errorMessage) && _isOk; }
        }

        public string ErrorMessage
        {
            get { return _errorMessage; }
        }

        /// <summary>
        /// A default instance has no codes and a false flag, so IsOk is false and
        /// GetCodeTariffCount is 0.
        /// </summary>
        public ResultCodeTariffCom() { }

        internal ResultCodeTariffCom(CodeTariffCom[] codeTariff, bool isOk, string errorMsg)
        {
            _isOk = isOk;
            _codeTariff = codeTariff;
            _errorMessage = errorMsg;
        }

       
        public CodeTariffCom GetCodeTariffByIdx(int index)
        {
            if (_codeTariff == null || index < 0 || index >= _codeTariff.Length)
            {
                return null;
            }
            return _codeTariff[index];
        }

        
        public int GetCodeTariffCount()
        {
            if (_codeTariff == null)
            {
                return 0;
            }
            return _codeTariff.Length;
        }
    }
}
