/*
 * Exposes one point of a route trace to COM clients: a station ESR code, a distance and an
 * administration id, all of which can be set only inside this assembly.
 */
using System;
using System.Runtime.InteropServices;

namespace FenviTo
{
    [ComVisible(true),
            Guid("57aeaf13-aa67-499c-9279-4c13dde17927"),
            ClassInterface(ClassInterfaceType.None)]
    public class RouteTraceCom : IRouteTraceCom
    {
        public Int32 ESR
        {
            get;
            internal set;
        }

        public Int32 Distance
        {
            get;
            internal set;
        }

        public Int32 RwAdminId
        {
            get;
            internal set;
        }

    }
}
