/*
 * COM-visible cargo description: classification codes, danger class and subclass, bulk, perishable
 * and precooling flags, weight and an oversize array. The whole-array and single-number oversize
 * setters both go through OversizeHelper. When the helper rejects the value, they throw
 * ArgumentException with the helper's message and keep the old array.
 */
using System;
using System.Runtime.InteropServices;

namespace FenviTo
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("13fd6752-aae1-4ed9-8cef-332daf19949e")]
    public class CargoCom : ICargoCom
    {
        
        public int EtsngCode { get; set; }
        
        public int EtsngRwAdminId { get; set; }

        
        public int GngCode { get; set; }
        
        public int DangerClass { get; set; }
        
        public int DangerSubClass { get; set; }
        
        public bool CargoBulk { get; set; }
        
        public bool CargoPerishable { get; set; }
        
        public bool CargoPrecooling { get; set; }

        
        public int[] Oversize { get; set; }

       
        public float Weight { get; set; }

        public CargoCom()
        {
            // Oversize starts as four zeros, so GetOversizeCount is 4 before any setter runs.
            Oversize = new int[4];
        }

        
        public void SetOversize(ref int[] size)
        {
            string checkResult;
            if (!OversizeHelper.CheckOversize(size, out checkResult))
                throw new ArgumentException(checkResult);

            Oversize = size;
        }

        
        /// <summary>
        /// Builds the array from a single integer through TryParseOversize. The parsed array
        /// replaces Oversize only on success.
        /// </summary>
        public void SetOversize(int size)
        {
            int[] parsedSize;
            string errorDescription;
            if (!OversizeHelper.TryParseOversize(size, out parsedSize, out errorDescription))
                throw new ArgumentException(errorDescription);

            Oversize = parsedSize;
        }

        
        /// <summary>
        /// Returns -1 for a null array or an out-of-range index, for example index 4 on the default
        /// four-element array.
        /// </summary>
        public int GetOversizeByIdx(int index)
        {
            if (Oversize == null || index < 0 || index >= Oversize.Length)
            {
                return -1;
            }
            return Oversize[index];
        }

       
        /// <summary>
        /// Out-of-range indexes are ignored silently and the array stays unchanged.
        /// </summary>
        public void SetOversizeByIdx(int index, ref int oversize)
        {
            if (Oversize == null || index < 0 || index >= Oversize.Length)
            {
                return;
            }
            Oversize[index] = oversize;
        }

        
        public int GetOversizeCount()
        {
            if (Oversize == null)
            {
                return 0;
            }
            return Oversize.Length;
        }
    }
}
