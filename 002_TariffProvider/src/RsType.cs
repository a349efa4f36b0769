/*
 * A data contract that holds only an integer rolling-stock id.
 */
using System.Runtime.Serialization;

namespace LordaLia.Tariff.TariffProviderContracts
{
	[DataContract]
	public class RsType
	{
        private int _rollingStockId;
        [DataMember]
        public int RollingStockId
        {
            get { return _rollingStockId; }
            set { _rollingStockId = value; }
        }
	}
}
