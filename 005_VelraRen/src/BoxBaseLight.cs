/*
 * Holds the fields that wagon and container entries share: rolling stock type, registering
 * administration, ownership, owner, number, freight capacity and a list of cargoes. Its main job
 * is to build a comparison key from a set of WagonsSetReasonEnum flags. GetCompaireHashString
 * appends only the fields the chosen flags select and hands each cargo's part to
 * CargoLight.GetCompaireHashString. GetCompaireHash then turns that text into an int.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;

namespace FenviTo
{
    class BoxBaseLight
    {
        /// <summary>
        /// The constructor fills _rsType because GetCompaireHashString reads RollingStockId without
        /// a null check. RsType must therefore be non-null whenever a type flag is passed.
        /// </summary>
        public BoxBaseLight()
        {
            _rsType = new RsTypeLight();
        }

        [DataMember]
        List<CargoLight> _cargoes = new List<CargoLight>();
        [DataMember]
        RsTypeLight _rsType;

        public RsTypeLight RsType
        {
            get
            {
                return _rsType; 
            }

            set
            {
                _rsType = value; 
            }
        }
        [DataMember]
        KeyValuePair<string, int> _regRwAdmin;

        [DataMember]
        KeyValuePair<string, int> _ownership;

        [DataMember]
        float _realFreightCapacity;

        [DataMember]
        string _number;

        [DataMember]
        KeyValuePair<string, int> _owner;

        /// <summary>
        /// This scratch builder is created on first use and reused by every GetCompaireHashString
        /// call on this object. It is not a data member.
        /// </summary>
        StringBuilder _sb;

        public KeyValuePair<string, int> RwAdminId
        {
            get
            {
                return this._regRwAdmin; 
            }

            set
            {
                this._regRwAdmin = value; 
            }
        }

        public KeyValuePair<string, int> Ownership
        {
            get
            {
                return this._ownership; 
            }

            set
            {
                this._ownership = value; 
            }
        }

        public float RealFreightCapacity
        {
            get
            {
                return this._realFreightCapacity; 
            }

            set
            {
                this._realFreightCapacity = value; 
            }
        }

        public string Number
        {
            get
            {
                return this._number; 
            }

            set
            {
                this._number = value; 
            }
        }

        public KeyValuePair<string, int> Owner
        {
            get
            {
                return this._owner; 
            }

            set
            {
                this._owner = value; 
            }
        }

        #region 
        public List<CargoLight> Cargoes
        {
            get
            {
                return this._cargoes;
            }

            set
            {
                this._cargoes = value;
            }
        }
        #endregion
        /// <summary>
        /// Equal keys give equal hashes. String hash codes are not guaranteed stable across
        /// processes, so the int is only good for comparisons within one run.
        /// </summary>
        internal virtual int GetCompaireHash(WagonsSetReasonEnum reason)
        {
            return GetCompaireHashString(reason).GetHashCode();
        }

        /// <summary>
        /// Returns 0 when Cargoes is null or empty. Otherwise it returns the float sum of each
        /// cargo's RealWeight, e.g. 20.5 and 30 give 50.5.
        /// </summary>
        public float GetCargoTotalWeight()
        {
            float result = 0;
            if (Cargoes != null)
                result = Cargoes.Sum(p => p.RealWeight);
            return result;
        }

        protected string GetCompaireHashString(WagonsSetReasonEnum reason)
        {
            if (_sb == null)
                _sb = new StringBuilder();
            _sb.Clear();
            string sep = "*";

            if (reason.HasFlag(WagonsSetReasonEnum.WagonTypeDiff) ||
                reason.HasFlag(WagonsSetReasonEnum.ContainerTypeDiff))
            {
                // With WagonTypeDiff alone the key is rollingStockId*capacity*number*.
                // ContainerTypeDiff alone leaves the number out, so containers of the same type
                // and capacity share a key.
                _sb.Append(_rsType.RollingStockId).Append(sep);
                _sb.Append(_realFreightCapacity).Append(sep);
                if (reason.HasFlag(WagonsSetReasonEnum.WagonTypeDiff))
                    _sb.Append(_number).Append(sep);
            }
            if (reason.HasFlag(WagonsSetReasonEnum.WagonBelongingDiff)
                || reason.HasFlag(WagonsSetReasonEnum.ContainerBelongingDiff))
            {
                _sb.Append(_regRwAdmin).Append(sep);
                _sb.Append(Ownership).Append(sep);
            }
            if (Cargoes != null &&
                (reason.HasFlag(WagonsSetReasonEnum.CargoRealWeightDiff)
                 || reason.HasFlag(WagonsSetReasonEnum.CargoTypeDiff)))
            {
                    Cargoes.ForEach(p =>
                    {
                        // Each cargo writes into its own builder, so appending its result does not
                        // disturb this one. Cargo keys are joined with no separator between them.
                        _sb.Append(p.GetCompaireHashString(reason));
                    });
            }
            return _sb.ToString();
        }
    }
}
