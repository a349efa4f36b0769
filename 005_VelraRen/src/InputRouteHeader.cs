/*
 * Exposes a route request to COM clients: departure and destination stations, via stations,
 * formation type and source and target country codes. Via stations are held in an array that
 * callers either replace whole or read and write by index. The index helpers check bounds and
 * ignore invalid indexes instead of throwing.
 */
using System;
using System.Runtime.InteropServices;

namespace FenviTo
{
    [ComVisible(true),
    Guid("a9a93d83-39d5-4838-b6c3-003f87b92a19"),
    ClassInterface(ClassInterfaceType.None)]
    public class InputRouteHeaderCom : IInputRouteHeaderCom
    {
        public StationCom StationFrom
        {
            get; set;
        }

        public StationCom StationTo
        {
            get; set;
        }

        public StationCom[] StationsVia
        {
            get; set;
        }

        public Int32 TypeFormation
        {
            get; set;
        }

        public Int32 CountrySourceCode
        {
            get; set;
        }

        public Int32 CountryTargetCode
        {
            get; set;
        }

        /// <summary>
        /// Starts with empty station objects and a zero-length via array, so the index helpers work
        /// before any setter call.
        /// </summary>
        public InputRouteHeaderCom()
        {
            StationFrom = new StationCom();
            StationTo = new StationCom();
            StationsVia = new StationCom[0];
        }


        public void SetStationsVia(ref StationCom[] stations)
        {
            StationsVia = stations;
        }

        /// <summary>
        /// Returns null instead of throwing when the array is null or the index is outside
        /// 0..Length-1; e.g. index 2 of a two-element array gives null.
        /// </summary>
        public StationCom GetStationsViaByIdx(Int32 index)
        {
            if (StationsVia != null && index >= 0 && index < StationsVia.Length)
            {
                return StationsVia[index];
            }
            return null;
        }

        /// <summary>
        /// Out-of-range writes are ignored and the array never grows here, so use SetStationsVia to
        /// change its length.
        /// </summary>
        public void SetStationsViaByIdx(Int32 index, ref StationCom station)
        {
            if (StationsVia != null && index >= 0 && index < StationsVia.Length)
            {
                StationsVia[index] = station;
            }
        }

        /// <summary>
        /// Returns 0 for a null array, so the count alone does not tell a null array from an empty
        /// one.
        /// </summary>
        public Int32 GetStationsViaCount()
        {
            if (StationsVia != null)
            {
                return StationsVia.Length;
            }
            return 0;
        }
    }
}
