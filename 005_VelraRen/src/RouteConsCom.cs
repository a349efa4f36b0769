/*
 * Pairs a route header with outbound and return RouteCom objects. The constructor creates all
 * three, so none is null on a new instance.
 */
using System;
using System.Runtime.InteropServices;

namespace FenviTo
{
    [Guid("cb320767-aa00-41f0-bbbf-369478db610f")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class RouteConsCom : IRouteConsCom
    {
        public RouteHeaderCom Header { get; internal set; }

        public RouteCom RouteTo { get; internal set; }

        public RouteCom RouteBack { get; internal set; }

        public RouteConsCom()
        {
            Header = new RouteHeaderCom();
            RouteTo = new RouteCom();
            RouteBack = new RouteCom();
        }
    }
}
