/*
 * Holds how a consignment is dispatched. Dispatch carries the base type, a category and an
 * optional DispatchParameters, which holds speed, route and return-trip options. Only members
 * marked DataMember are serialized.
 */
using System.Runtime.Serialization;

namespace LordaLia.Tariff.TariffProviderContracts
{
    [DataContract]
    public class DispatchParameters
    {
        public DispatchParameters()
        {
        }

        /// <summary>
        /// New instances start at Freight, the first defined speed. The enum has no zero member, so
        /// a deserialized instance that lacks this value holds 0, which matches no named speed.
        /// </summary>
        private DispatchSpeedEnum _speed = DispatchSpeedEnum.Freight;
        [DataMember]
        public DispatchSpeedEnum Speed
        {
            get { return _speed; }
            set { _speed = value; }
        }

        private bool _isConsignorsRoute;
        [DataMember]
        public bool IsConsignorsRoute
        {
            get { return _isConsignorsRoute; }
            set { _isConsignorsRoute = value; }
        }

        private bool _isAfterDeconcentration;
        [DataMember]
        public bool IsAfterDeconcentration
        {
            get { return _isAfterDeconcentration; }
            set { _isAfterDeconcentration = value; }
        }

        private bool _isGroupedDispatch;

        private DispatchComeBackEnum _isComeback;
        [DataMember]
        public DispatchComeBackEnum IsComeback
        {
            get { return _isComeback; }
            set { _isComeback = value; }
        }

        private bool _isContSetWagon;
        [DataMember]
        public bool IsContSetWagon
        {
            get { return _isContSetWagon; }
            set { _isContSetWagon = value; }
        }
    }

    [DataContract]
    public class Dispatch
    {
        /// <summary>
        /// Defaults to Wagonload, so Consignment.GetCargoTotalWeight sums wagon weights unless a
        /// caller sets Containerload.
        /// </summary>
        private DispatchTypeEnum _dispatchBaseType = DispatchTypeEnum.Wagonload;
        [DataMember]
        public DispatchTypeEnum DispatchBaseType
        {
            get { return _dispatchBaseType; }
            set { _dispatchBaseType = value; }
        }

        /// <summary>
        /// No instance is created here, so callers must check for null before reading parameters.
        /// </summary>
        private DispatchParameters _dispatchParameters;
        [DataMember]
		public DispatchParameters DispatchParameters
        {
            get { return _dispatchParameters; }
            set { _dispatchParameters = value; }
        }

		/// <summary>
		/// A new Dispatch starts with category 2; callers override it as needed.
		/// </summary>
		private int _dispatchCategory = 2;
		[DataMember]
        public int DispatchCategory
        {
            get { return _dispatchCategory; }
            set { _dispatchCategory = value; }
        }
    }
}
