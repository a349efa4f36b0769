/*
 * Exposes one wagon to COM clients, adding to BoxBaseCom the axle count, escort count,
 * substitution, equipment weight, purpose code, two oversize arrays and the containers on board.
 * Each array has a count helper and index-based get and set helpers that tolerate bad indexes.
 * SetWagonOversize and SetEquipOversize replace an oversize array only after OversizeHelper
 * accepts it, given either as an array or as a single Int32 that it parses. A rejected value
 * throws ArgumentException and leaves the old array in place.
 */
using System;
using System.Runtime.InteropServices;

namespace FenviTo
{
    [ComVisible(true),
    Guid("42906ca7-1c63-407f-995f-e851a0bc8f4d"),
    ClassInterface(ClassInterfaceType.None)]
    public class WagonCom : BoxBaseCom, IWagonCom
    {
        public int Axis
        {
            get; set;
        }

        public int EscortCount
        {
            get; set;
        }

        public int Substitution
        {
            get; set;
        }

        public int[] WagonOversize
        {
            get; set;
        }

        public float EquipmentWeight
        {
            get;
            set;
        }

        public int[] EquipOversize
        {
            get; set;
        }

        public int PurposeWagonUsing
        {
            get; set;
        }

        public ContainerCom[] Containers
        {
            get; set;
        }

        public WagonCom()
        {
            // Both oversize arrays start with four zero entries, so the by-index helpers accept
            // indexes 0 to 3 on a new wagon.
            WagonOversize = new int[4];
            EquipOversize = new int[4];
            Containers = new ContainerCom[0];
            PurposeWagonUsing = -1;
        }

        public void SetContainers(ref ContainerCom[] containers)
        {
            Containers = containers;
        }

        public void SetWagonOversize(ref Int32[] size)
        {
            // Validation runs before the assignment, so a rejected array never replaces the
            // current one, and the caller gets OversizeHelper's message in the exception.
            string errorMsg;
            if (!OversizeHelper.CheckOversize(size, out errorMsg))
            {
                throw new ArgumentException(errorMsg);
            }
            WagonOversize = size;
        }

        /// <summary>
        /// Follows the same check-then-assign rule as SetWagonOversize, for the equipment array.
        /// </summary>
        public void SetEquipOversize(ref Int32[] size)
        {
            string errorMsg;
            if (!OversizeHelper.CheckOversize(size, out errorMsg))
            {
                throw new ArgumentException(errorMsg);
            }
            EquipOversize = size;
        }

        /// <summary>
        /// This overload takes one Int32, which OversizeHelper.TryParseOversize turns into the
        /// array form; a failed parse throws with its message and leaves WagonOversize unchanged.
        /// </summary>
        public void SetWagonOversize(Int32 size)
        {
            Int32[] ossz;
            string errorMsg;
            if (!OversizeHelper.TryParseOversize(size, out ossz, out errorMsg))
            {
                throw new ArgumentException(errorMsg);
            }
            WagonOversize = ossz;
        }

        /// <summary>
        /// Follows the same parse-then-assign rule as the Int32 SetWagonOversize, for the equipment
        /// oversize.
        /// </summary>
        public void SetEquipOversize(Int32 size)
        {
            Int32[] ossz;
            string errorMsg;
            if (!OversizeHelper.TryParseOversize(size, out ossz, out errorMsg))
            {
                throw new ArgumentException(errorMsg);
            }
            EquipOversize = ossz;
        }

        /// <summary>
        /// Returns null for a null array or an index outside 0..Length-1, so COM callers get no
        /// exception for a bad index.
        /// </summary>
        public ContainerCom GetContainerByIdx(Int32 index)
        {
            if (Containers != null && index >= 0 && index < Containers.Length)
            {
                return Containers[index];
            }
            return null;
        }

        /// <summary>
        /// Only replaces an existing slot; indexes outside the array are ignored, and Containers
        /// never changes length here.
        /// </summary>
        public void SetContainerByIdx(Int32 index, ref ContainerCom container)
        {
            if (Containers != null && index >= 0 && index < Containers.Length)
            {
                Containers[index] = container;
            }
        }

        /// <summary>
        /// Returns 0 for a null array, so the count alone does not tell null from empty.
        /// </summary>
        public Int32 GetContainerCount()
        {
            if (Containers != null)
            {
                return Containers.Length;
            }
            return 0;
        }


        /// <summary>
        /// Returns -1 for a null array or an index outside 0..Length-1; e.g. index 4 on a new
        /// wagon's four-element array gives -1.
        /// </summary>
        public Int32 GetWagonOversizeByIdx(Int32 index)
        {
            if (WagonOversize != null && index >= 0 && index < WagonOversize.Length)
            {
                return WagonOversize[index];
            }
            return -1;
        }

        /// <summary>
        /// Writes the value straight into the slot without the OversizeHelper checks used by the
        /// whole-array setters.
        /// </summary>
        public void SetWagonOversizeByIdx(Int32 index, ref Int32 oversize)
        {
            if (WagonOversize != null && index >= 0 && index < WagonOversize.Length)
            {
                WagonOversize[index] = oversize;
            }
        }

        public Int32 GetWagonOversizeCount()
        {
            if (WagonOversize != null)
            {
                return WagonOversize.Length;
            }
            return 0;
        }

        /// <summary>
        /// Mirrors GetWagonOversizeByIdx for the equipment array and also returns -1 on a miss.
        /// </summary>
        public Int32 GetEquipOversizeByIdx(Int32 index)
        {
            if (EquipOversize != null && index >= 0 && index < EquipOversize.Length)
            {
                return EquipOversize[index];
            }
            return -1;
        }

        /// <summary>
        /// Like SetWagonOversizeByIdx, this skips OversizeHelper validation and ignores
        /// out-of-range indexes.
        /// </summary>
        public void SetEquipOversizeByIdx(Int32 index, ref Int32 oversize)
        {
            if (EquipOversize != null && index >= 0 && index < EquipOversize.Length)
            {
                EquipOversize[index] = oversize;
            }
        }

        public Int32 GetEquipOversizeCount()
        {
            if (EquipOversize != null)
            {
                return EquipOversize.Length;
            }
            return 0;
        }
    }
}
