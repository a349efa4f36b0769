/*
 * Holds the data of one box: its type object, administration id, ownership, real freight capacity,
 * number, length, tare weight and the cargoes loaded in it. GetCargoTotalWeight sums RealWeight
 * over that cargo list, so the list is the only state that feeds a computed value.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace FenviTo
{
    public class BoxBaseSharp
    {
        private RsTypeSharp _rsType;
        private int _regRwAdminId;
        private OwnershipTypeEnum _ownership;
        private Single _realFreightCapacity;
        private string _number;
        private Int32 _length;
        private Single _tareWeight;
        /// <summary>
        /// Starts as an empty list, so a new box reports zero cargo weight; the setter accepts
        /// null, which GetCargoTotalWeight handles.
        /// </summary>
        private List<CargoSharp> _cargoes = new List<CargoSharp>();

        public RsTypeSharp RsType
        {
            get { return _rsType; }
            set { _rsType = value; }
        }
        public int RwAdminId
        {
            get { return _regRwAdminId; }
            set { _regRwAdminId = value; }
        }
        public OwnershipTypeEnum Ownership
        {
            get { return _ownership; }
            set { _ownership = value; }
        }

        public Single RealFreightCapacity
        {
            get { return _realFreightCapacity; }
            set { _realFreightCapacity = value; }
        }
        public string Number
        {
            get { return _number; }
            set { _number = value; }
        }
        public Int32 Length
        {
            get { return _length; }
            set { _length = value; }
        }
        public Single TareWeight
        {
            get { return _tareWeight; }
            set { _tareWeight = value; }
        }
        public List<CargoSharp> Cargoes
        {
            get { return _cargoes; }
            set { _cargoes = value; }
        }

        /// <summary>
        /// Only the type gets a fresh object here; Number stays null until it is set.
        /// </summary>
        public BoxBaseSharp()
        {
            _rsType = new RsTypeSharp();
        }

        public Single GetCargoTotalWeight()
        {
            // The result is 0 when Cargoes is null or empty; otherwise it is the float sum, e.g.
            // cargoes of 20.5 and 30 give 50.5.
            Single res = 0;
            if (Cargoes != null)
            {
                res = Cargoes.Sum(p => p.RealWeight);
            }
            return res;
        }
    }
}
