/*
 * Four integer values, Bottom, Side, Top and Extra, describing how far a load or wagon exceeds the
 * limits. Wagon keeps one instance for equipment and one for the wagon itself.
 */
using System.Runtime.Serialization;

namespace LordaLia.Tariff.TariffProviderContracts
{
    [DataContract]
    public class Oversize
    {
        private int _bottom;
        [DataMember]
        public int Bottom
        {
            get { return _bottom; }
            set { _bottom = value; }
        }

        private int _side;
        [DataMember]
        public int Side
        {
            get { return _side; }
            set { _side = value; }
        }

        private int _top;
        [DataMember]
        public int Top
        {
            get { return _top; }
            set { _top = value; }
        }

        private int _extra;
        [DataMember]
        public int Extra
        {
            get { return _extra; }
            set { _extra = value; }
        }

        /// <summary>
        /// True when any value is non-zero, negatives included. Example: Bottom 0, Side 2, Top 0,
        /// Extra 0 gives true, and all zeros give false.
        /// </summary>
        public bool IsOversized()
        {
            return (_bottom != 0 || _side != 0 || _top != 0 || _extra != 0);
        }
    }
}
