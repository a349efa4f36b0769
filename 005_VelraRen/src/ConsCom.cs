/*
 * Input for a calculation: date, route header, dispatch settings, wagons, sender, recipient and
 * forwarder codes, coefficient codes and locomotive type. Coefficient codes are stored as unsigned
 * integers but pass in and out as int through casts. Index getters and setters check bounds, and
 * on a bad index they return a sentinel or do nothing instead of throwing.
 */
using System;
using System.Runtime.InteropServices;


namespace FenviTo
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("df1614ee-6d05-4feb-aac1-3d68f12c92b1")]
    public class ConsCom : IConsCom
    {
        
        public DateTime OnDate { get; set; }

        
        public RouteHeaderCom RouteHeader { get; set; }

        
        public DispatchCom Dispatch { get; set; }

        
        public WagonCom[] Wagons { get; set; }

        
        public int Sender { get; set; }

        
        public int Recipient  { get; set; }

        
        public int Forwarder  { get; set; }

        
        public UInt32[] CoeffCodes { get; set; }

        
        public int LocomotiveType { get; set; }

        /// <summary>
        /// Creates the header, the dispatch settings, an empty code array and one default wagon, so
        /// GetWagonsCount is 1 and GetCoeffCodesCount is 0 on a new instance.
        /// </summary>
        public ConsCom()
        {
            RouteHeader = new RouteHeaderCom();
            Dispatch = new DispatchCom();
            Wagons = new WagonCom[1];
            CoeffCodes = new UInt32[0];
            Wagons[0] = new WagonCom();
        }

        
        /// <summary>
        /// Stores the caller's array reference, replacing the default single wagon.
        /// </summary>
        public void SetWagons(ref WagonCom[] wagons)
        {
            Wagons = wagons;
        }

        
        /// <summary>
        /// Copies the codes into a new unsigned array of the same length, casting each element;
        /// codes must not be null. Under unchecked conversion, -1 becomes 4294967295.
        /// </summary>
        public void SetCoeffCodes(ref int[] codes)
        {
            UInt32[] newCodes = new UInt32[codes.Length];
            for (int i = 0; i < newCodes.Length; i++)
            {
                newCodes[i] = (UInt32)codes[i];
            }
            CoeffCodes = newCodes;
        }

        
        public WagonCom GetWagonsByIdx(int index)
        {
            if (Wagons == null || index < 0 || index >= Wagons.Length)
            {
                return null;
            }
            return Wagons[index];
        }

        
        public void SetWagonsByIdx(int index, ref WagonCom wagon)
        {
            if (Wagons == null || index < 0 || index >= Wagons.Length)
            {
                return;
            }
            Wagons[index] = wagon;
        }

       
        public int GetWagonsCount()
        {
            if (Wagons == null)
            {
                return 0;
            }
            return Wagons.Length;
        }

        
        /// <summary>
        /// int.MaxValue marks a bad index. The cast back to int reverses the one in SetCoeffCodes,
        /// so a stored 4294967295 reads as -1.
        /// </summary>
        public int GetCoeffCodesByIdx(int index)
        {
            if (CoeffCodes == null || index < 0 || index >= CoeffCodes.Length)
            {
                return int.MaxValue;
            }
            return (int)CoeffCodes[index];
        }

        
        /// <summary>
        /// Casts to unsigned like SetCoeffCodes and silently ignores an out-of-range index.
        /// </summary>
        public void SetCoeffCodesByIdx(int index, ref int code)
        {
            if (CoeffCodes == null || index < 0 || index >= CoeffCodes.Length)
            {
                return;
            }
            CoeffCodes[index] = (UInt32)code;
        }

        
        public int GetCoeffCodesCount()
        {
            if (CoeffCodes == null)
            {
                return 0;
            }
            return CoeffCodes.Length;
        }
    }
}
