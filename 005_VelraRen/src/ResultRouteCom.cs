/*
 * Wraps a route result with a success flag and an error message. IsOk needs both the flag and a
 * blank message, and the parameterless constructor gives a null route that reports failure.
 */
using System;
using System.Runtime.InteropServices;

namespace FenviTo
{
    [Guid("82c40246-2e48-42d3-b608-913ce786c219")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class ResultRouteCom : IResultRoute
    {
        private RouteCom _routeResult;
        private bool _isOk;
        private string _errorMessage = String.Empty;

        public RouteCom RouteResult
        {
            get
            { return _routeResult; }

            private set
            { _routeResult = value; }
        }


        public bool IsOk
        {
            get { return string.IsNullOrWhiteSpace(_errorMessage) && _isOk; }
        }

        public string ErrorMessage
        {
            get { return _errorMessage; }
        }


        public ResultRouteCom() { }

        /// <summary>
        /// A null errorMsg counts as blank in IsOk, so success then depends on isOk alone.
        /// </summary>
        internal ResultRouteCom(RouteCom routeRes, bool isOk, string errorMsg)
        {
            _isOk = isOk;
            _routeResult = routeRes;
            _errorMessage = errorMsg;
        }
    }
}
