/*
 * Groups the inputs of one consignment: the date, route header, dispatch, wagons, special rate,
 * coefficient codes and locomotive. It is a property bag without logic. Only the wagon list and
 * the coefficient code list start as empty lists; the other reference-typed members start null
 * until they are assigned.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace FenviTo
{
    public class ConsSharp
    {
        private RouteHeaderConsSharp _routeHeader;
        private DispatchSharp _dispatch;
        /// <summary>
        /// The Wagons property exposes this field under a different name.
        /// </summary>
        private List<WagonSharp> _wagonsSet = new List<WagonSharp>();
        private ConsSpecialRateSharp _specialRate;
        private List<UInt32> _coeffCons = new List<UInt32>();
        private ConsLocomotiveSharp _locomotive;

        /// <summary>
        /// An auto-property, so it holds DateTime.MinValue until a caller sets it.
        /// </summary>
        public DateTime OnDate { get; set; }
        public RouteHeaderConsSharp RouteHeader
        {
            get { return _routeHeader; }
            set { _routeHeader = value; }
        }
        public DispatchSharp Dispatch
        {
            get { return _dispatch; }
            set { _dispatch = value; }
        }
        public List<WagonSharp> Wagons
        {
            get { return _wagonsSet; }
            set { _wagonsSet = value; }
        }                
        public ConsSpecialRateSharp SpecialRate
        {
            get { return _specialRate; }
            set { _specialRate = value; }
        }
        public List<UInt32> CoeffCodes
        {
            get { return _coeffCons; }
            set { _coeffCons = value; }
        }
        public ConsLocomotiveSharp Locomotive
        {
            get
            {
                return _locomotive;
            }
            set
            {
                _locomotive = value;
            }
        }
    }
}
