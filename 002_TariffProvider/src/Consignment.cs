/*
 * Describes one consignment sent to the tariff service: dates, an id, a culture name, grouped
 * wagons, the route header, dispatch settings, the special rate, coefficients, locomotive and
 * cargo estimation. Its two weight methods read Dispatch.DispatchBaseType to choose how to total
 * cargo. Container dispatches count container cargo; every other non-empty type counts the wagons'
 * own cargo.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace LordaLia.Tariff.TariffProviderContracts
{
    [DataContract]
    public class Consignment
    {
        /// <summary>
        /// Initializers run when the object is built with new. A deserialized instance gets a value
        /// here only from the incoming data, because DataContractSerializer does not run field
        /// initializers.
        /// </summary>
        private DateTime _modelDate = DateTime.Today.Date;
        [DataMember]
        public DateTime ModelDate
        {
            get { return _modelDate; }
            set { _modelDate = value; }
        }

        private DateTime _dateCreated = DateTime.Today.Date;
        [DataMember]
        public DateTime DateCreated
        {
            get { return _dateCreated; }
            set { _dateCreated = value; }
        }

        private string _consId = string.Empty;
        [DataMember]
        public string ConsId
        {
            get { return _consId; }
            set { _consId = value; }
        }

        private string _cultureName;
        /// <summary>
        /// Имя текущей культуры, например: "ru-RU"
        /// </summary>
        [DataMember]
        public string CultureName
        {
            get { return _cultureName; }
            set { _cultureName = value; }
        }

        /// <summary>
        /// Each inner list is one group of wagons. The parameterless GetCargoTotalWeight adds up
        /// every group, while the overload takes a single group.
        /// </summary>
        private List<List<Wagon>> _wagonsSet = new List<List<Wagon>>();
        [DataMember]
        public List<List<Wagon>> WagonsSet
        {
            get { return _wagonsSet; }
            set { _wagonsSet = value; }
        }

        private RouteHeaderCons _routeHeader;
        [DataMember]
        public RouteHeaderCons RouteHeader
        {
            get { return _routeHeader; }
            set { _routeHeader = value; }
        }

        private Dispatch _dispatch;
        [DataMember]
        public Dispatch Dispatch
        {
            get { return _dispatch; }
            set { _dispatch = value; }
        }

        private ConsSpecialRate _specialRate;
        /// <summary>
        /// Тариф на использование грузовых вагонов, определенный договором
        /// </summary>
        [DataMember]
        public ConsSpecialRate SpecialRate
        {
            get { return _specialRate; }
            set { _specialRate = value; }
        }

        private uint[] _coeffCons;
		[DataMember]
        public uint[] CoeffCons
        {
            get { return _coeffCons; }
            set { _coeffCons = value; }
        }

        private ConsLocomotive _locomotive;
        [DataMember]
        public ConsLocomotive Locomotive
        {
            get { return _locomotive; }
            set { _locomotive = value; }
        }

        private ConsCargoEstimation _cargoEstimation;
		[DataMember]
        public ConsCargoEstimation CargoEstimation
        {
            get { return _cargoEstimation; }
            set { _cargoEstimation = value; }
        }

		/// <summary>
		/// Returns 0 when Dispatch or WagonsSet is null or the type is Empty. Otherwise it sums
		/// over all groups. Example: a container dispatch with one wagon holding containers of 10
		/// and 20 and another holding 5 gives 35, and the wagons' own weights are ignored.
		/// </summary>
		public float GetCargoTotalWeight()
		{
			float result = 0f;

            if (this.Dispatch != null && this.Dispatch.DispatchBaseType != DispatchTypeEnum.Empty && WagonsSet != null)
            {
                // Containerload reads only container weights. Wagonload, Small and any other
                // non-empty value take each wagon's GetCargoTotalWeight.
                if (this.Dispatch.DispatchBaseType == DispatchTypeEnum.Containerload)
                    result = this.WagonsSet.Sum(x => x.Sum(p => p.Containers.Sum(q => q.GetCargoTotalWeight())));
                else
                    result = this.WagonsSet.Sum(x => x.Sum(p => p.GetCargoTotalWeight()));
            }

			return result;
		}

		/// <summary>
		/// Applies the same rules as the parameterless version to the caller's wagon list instead
		/// of WagonsSet. It returns 0 for a null list, a null Dispatch or an Empty type.
		/// </summary>
		public float GetCargoTotalWeight(List<Wagon> wagons)
		{
			float result = 0f;

            if (_dispatch != null && _dispatch.DispatchBaseType != DispatchTypeEnum.Empty && wagons != null)
            {
                if (_dispatch.DispatchBaseType == DispatchTypeEnum.Containerload)
                    result = wagons.Sum(p => p.Containers.Sum(q => q.GetCargoTotalWeight()));
                else
                    result = wagons.Sum(p => p.GetCargoTotalWeight());
            }

			return result;
		}
    }
}
