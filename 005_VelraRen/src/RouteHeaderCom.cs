/*
 * Route request header holding start, end and return stations, via stations, formation type,
 * source and target country codes, and tariff segment settings. Via stations and segment settings
 * are handled alike. Each has a whole-array setter that stores the caller's array, an index setter
 * that ignores bad indexes, a getter that returns null on a bad index, and a null-safe count.
 */
using System;
using System.Runtime.InteropServices;

namespace FenviTo
{
    [Guid("2b272d72-d48b-4a26-ac15-40e4c47acd98")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class RouteHeaderCom : IRouteHeaderCom
    {
        
        public StationCom StationFrom { get; set; }

        
        public StationCom StationTo { get; set; }

        
        public StationCom[] StationsVia { get; set; }

        
        public int TypeFormation { get; set; }

        
        public int CountrySourceCode { get; set; }

        
        public int CountryTargetCode { get; set; }

        
        public StationCom StationToBack { get; set; }

        
        public TariffSegmentSettingsCom[] TariffSegmentSettings { get; set; }

        /// <summary>
        /// Creates the three single stations and an empty via list but leaves TariffSegmentSettings
        /// null. Until SetTariffSegmentSettings is called, its count is 0, its getter returns null
        /// and index writes do nothing.
        /// </summary>
        public RouteHeaderCom()
        {
            StationFrom = new StationCom();
            StationTo = new StationCom();
            StationsVia = new StationCom[0];
            StationToBack = new StationCom();
        }

        
        /// <summary>
        /// Keeps the caller's array reference, so the index setter later writes into that same
        /// array.
        /// </summary>
        public void SetStationsVia(ref StationCom[] stations)
        {
            StationsVia = stations;
        }

        
        public StationCom GetStationsViaByIdx(int index)
        {
            if (StationsVia == null || index < 0 || index >= StationsVia.Length)
            {
                return null;
            }
            return StationsVia[index];

        }

        
        /// <summary>
        /// An index outside the current array is ignored. The array never grows, so resize it by
        /// calling SetStationsVia.
        /// </summary>
        public void SetStationsViaByIdx(int index, ref StationCom station)
        {
            if (StationsVia == null || index < 0 || index >= StationsVia.Length)
            {
                return;
            }
            StationsVia[index] = station;
        }

        
        public int GetStationsViaCount()
        {
            if (StationsVia == null)
            {
                return 0;
            }
            return StationsVia.Length;
        }

        
        public void SetTariffSegmentSettings(ref TariffSegmentSettingsCom[] lenght)
        {
            TariffSegmentSettings = lenght;
        }

        
        /// <summary>
        /// Writes only inside an existing array, so with the default null array every call does
        /// nothing.
        /// </summary>
        public void SetTariffSegmentSettingstByIdx(int index, ref TariffSegmentSettingsCom item)
        {
            if (TariffSegmentSettings == null || index < 0 || index >= TariffSegmentSettings.Length)
            {
                return;
            }
            TariffSegmentSettings[index] = item;
        }

       
        public TariffSegmentSettingsCom GetTariffSegmentSettingsByIdx(int index)
        {
            if (TariffSegmentSettings == null || index < 0 || index >= TariffSegmentSettings.Length)
            {
                return null;
            }
            return TariffSegmentSettings[index];
        }

        
        public int GetTariffSegmentSettingsLenghtCount()
        {
            if (TariffSegmentSettings == null)
            {
                return 0;
            }
            return TariffSegmentSettings.Length;
        }
    }
}
