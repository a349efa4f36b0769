
/*
 * Describes a carrier with a type, administration id, ownership code, capacity, number and an
 * array of cargo items. The index accessors check bounds instead of throwing, so a bad index gives
 * null on read and no change on write.
 */
namespace FenviTo
{
    public class BoxBaseCom
    {
        
        public RsTypeCom RsType { get; set; }

        
        public int RwAdminId { get; set; }

       
        public int Ownership { get; set; }

        
        public float RealFreightCapacity { get; set; }
        
        public string Number { get; set; }
        
        public CargoCom[] Cargoes { get; set; }

        /// <summary>
        /// Starts with an empty cargo array and a new type object, so GetCargoCount returns 0 and
        /// RsType is not null on a new instance.
        /// </summary>
        public BoxBaseCom()
        {
            Cargoes = new CargoCom[0];
            RsType = new RsTypeCom();
        }

        
        /// <summary>
        /// Stores the caller's array itself, so later SetCargoByIdx writes change that same array.
        /// </summary>
        public virtual void SetCargoes(ref CargoCom[] cargoes)
        {
            Cargoes = cargoes;
        }

        
        public CargoCom GetCargoByIdx(int index)
        {
            if (Cargoes == null || index < 0 || index >= Cargoes.Length)
            {
                return null;
            }
            return Cargoes[index];
        }

        
        public void SetCargoByIdx(int index, ref CargoCom cargo)
        {
            if (Cargoes == null || index < 0 || index >= Cargoes.Length)
            {
                return;
            }
            Cargoes[index] = cargo;
        }

        
        public int GetCargoCount()
        {
            if (Cargoes == null)
            {
                return 0;
            }
            return Cargoes.Length;
        }
    }
}
