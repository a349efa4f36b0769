/*
 * Serializable money amount: currency id, rounding value, cost, VAT and cost with VAT. CurrencyId
 * 0 is the empty marker tested by IsEmpty. Each constructor either fills the amount or leaves it
 * empty with Round at -1 and all amounts at zero.
 */
using System.Runtime.Serialization;

namespace LordaLia.Tariff.TariffProviderContracts
{
    [DataContract]
    public class CostValue
    {
        public CostValue()
        {

        }

        /// <summary>
        /// Copies all five fields from the source. A null source leaves an empty value, so callers
        /// can copy without a null check.
        /// </summary>
        public CostValue(CostValue cost)
        {
            if (cost != null)
            {
                _currencyId = cost.CurrencyId;
                _round = cost.Round;
                _cost = cost.Cost;
                _vat = cost.Vat;
                _costVat = cost.CostVat;
            }
        }

        /// <summary>
        /// Stores the arguments only when currencyId is positive. Otherwise every argument is
        /// dropped, so (0, 2, 100, 20, 120) yields an empty value with Cost 0 and Round -1.
        /// </summary>
        public CostValue(int currencyId, int round, decimal cost, decimal vat, decimal costVat)
        {
            if (currencyId > 0)
            {
                CurrencyId = currencyId;
                Round = round;
                Cost = cost;
                Vat = vat;
                CostVat = costVat;
            }
        }

        private int _currencyId;
        [DataMember]
        public int CurrencyId
        {
            get { return _currencyId; }
            set { _currencyId = value; }
        }

        /// <summary>
        /// The -1 default applies only to values built in code. Deserialization without this member
        /// leaves 0.
        /// </summary>
        int _round = -1;
        [DataMember]
        public int Round
        {
            get { return _round; }
            set { _round = value; }
        }
        
        private decimal _cost;
        [DataMember]
        public decimal Cost
        {
            get { return _cost; }
            set { _cost = value; }
        }

        private decimal _vat;
        [DataMember]
        public decimal Vat
        {
            get { return _vat; }
            set { _vat = value; }
        }

        private decimal _costVat;
        [DataMember]
        public decimal CostVat
        {
            get { return _costVat; }
            set { _costVat = value; }
        }

        /// <summary>
        /// Пустой результат
        /// </summary>
        /// <returns></returns>
        public bool IsEmpty()
        { 
            // Looks at CurrencyId alone. A value with nonzero Cost but currency 0 counts as empty,
            // and a negative currency id does not.
            return CurrencyId == 0;
        }
    }
}
