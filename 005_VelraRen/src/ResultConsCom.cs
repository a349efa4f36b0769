/*
 * Wraps a calculation result with a success flag and an error message, both set by the internal
 * constructor. The default instance holds no result and reports failure.
 */
using System;
using System.Runtime.InteropServices;

namespace FenviTo
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("de2a59c6-1bb3-4d3d-9ba0-d6eba8cb20a5")]
    public class ResultConsCom : IResultCons
    {
        private ConsCalcResultCom _consResult;
        private bool _isOk;
        private string _errorMessage = String.Empty;

        public ConsCalcResultCom ConsResult { get { return _consResult; } }

        /// <summary>
        /// True only when the flag is set and the message is null, empty or whitespace.
        /// </summary>
        public bool IsOk
        {
            get { return string.IsNullOrWhiteSpace(_errorMessage) && _isOk; }
        }

        public string ErrorMessage
        {
            get { return _errorMessage; }
        }


        public ResultConsCom() { }

        internal ResultConsCom(ConsCalcResultCom consRes, bool isOk, string errorMsg)
        {
            _isOk = isOk;
            _consResult = consRes;
            _errorMessage = errorMsg;
        }
    }
}
