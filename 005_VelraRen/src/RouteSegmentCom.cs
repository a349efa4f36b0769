/*
 * A read-only view of one route segment for COM clients: first and last station codes and their
 * administration ids, real and tariff lengths, post type and transportation kind. The setters are
 * internal, so only this assembly fills the values. PostType and TransportationKind are plain
 * Int32 here.
 */
using System;
using System.Runtime.InteropServices;
using FenviTo;

namespace FenviTo
{
    [ComVisible(true),
            Guid("93080e78-3b0e-4cc8-9d8b-bf737d168599"),
            ClassInterface(ClassInterfaceType.None)]
    public class RouteSegmentCom : IRouteSegmentCom
    {
        /// <summary>
        /// All properties stay 0 until the assembly sets them.
        /// </summary>
        public Int32 FirstStationEsr
        {
            get;
            internal set;
        }

        public Int32 LastStationEsr
        {
            get;
            internal set;
        }

        public Int32 RealLength
        {
            get;
            internal set;
        }

        public Int32 TariffLength
        {
            get;
            internal set;
        }

        public Int32 PostType
        {
            get;
            internal set;
        }

        public Int32 TransportationKind
        {
            get;
            internal set;
        }

        public Int32 FirstStationRwAdminId
        {
            get;
            internal set;
        }

        public Int32 LastStationRwAdminId
        {
            get;
            internal set;
        }


    }
}
