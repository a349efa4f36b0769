/*
 * Groups the children of a log result unit into six arrays by type: country units, tariff results,
 * basic tariffs, tariff units, coefficient values and coefficients. Each array has an index getter
 * that returns null for a null array or an out-of-range index, and a count that reports 0 for a
 * null array. All the arrays are set only inside the assembly. GetAllItems merges the six arrays
 * into one list of the shared LogUnitResultCom base.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace FenviTo
{
    [Guid("2ad81bb5-f83d-4e63-bc48-0f42285ac2d4")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class LogUnitChildsCom : ILogUnitChildsCom
    {        
        public CountryUnitCom[] CountryChilds { get; internal set; }

        public TariffResultCom[] TariffResultChilds { get; internal set; }

        public TariffUnitBasicCom[] TariffBasicChilds { get; internal set; }

        public TariffUnitResultCom[] TariffUnitChilds { get; internal set; }

        public CoeffValueUnitCom[] CoeffValueUnitChilds { get; internal set; }

        public CoeffUnitCom[] CoeffUnitChilds { get; internal set; }

        
        /// <summary>
        /// Null-safe lookup. The same pattern repeats for each child array below, so loop up to the
        /// matching count method.
        /// </summary>
        public CountryUnitCom GetCountryChildByIdx(int index)
        {
            if (CountryChilds == null || (index < 0 || index >= CountryChilds.Length)) { return null; }
            return CountryChilds[index];
        }

        
        /// <summary>
        /// A count of 0 covers both a null array and an empty one.
        /// </summary>
        public int GetCountryChildCount()
        {
            if (CountryChilds == null) { return 0; }
            return CountryChilds.Length;
        }

        
        public TariffResultCom GetTariffResultChildByIdx(int index)
        {
            if (TariffResultChilds == null || (index < 0 || index >= TariffResultChilds.Length)) { return null; }
            return TariffResultChilds[index];
        }

        
        public int GetTariffResultChildCount()
        {
            if (TariffResultChilds == null) { return 0; }
            return TariffResultChilds.Length;
        }

        
        public TariffUnitBasicCom GetTariffBasicChildByIdx(int index)
        {
            if (TariffBasicChilds == null || (index < 0 || index >= TariffBasicChilds.Length)) { return null; }
            return TariffBasicChilds[index];
        }

        
        public int GetTariffBasicChildCount()
        {
            if (TariffBasicChilds == null) { return 0; }
            return TariffBasicChilds.Length;
        }

        
        /// <summary>
        /// Tariff unit children are read from their own array, separate from TariffResultChilds,
        /// although TariffUnitResultCom derives from TariffResultCom.
        /// </summary>
        public TariffUnitResultCom GetTariffUnitChildByIdx(int index)
        {
            if (TariffUnitChilds == null || (index < 0 || index >= TariffUnitChilds.Length)) { return null; }
            return TariffUnitChilds[index];
        }

        
        public int GetTariffUnitChildCount()
        {
            if (TariffUnitChilds == null) { return 0; }
            return TariffUnitChilds.Length;
        }

        
        public CoeffValueUnitCom GetCoeffValueUnitChildByIdx(int index)
        {
            if (CoeffValueUnitChilds == null || (index < 0 || index >= CoeffValueUnitChilds.Length)) { return null; }
            return CoeffValueUnitChilds[index];
        }

        
        public int GetCoeffValueUnitChildCount()
        {
            if (CoeffValueUnitChilds == null) { return 0; }
            return CoeffValueUnitChilds.Length;
        }

       
        public CoeffUnitCom GetCoeffUnitChildByIdx(int index)
        {
            if (CoeffUnitChilds == null || (index < 0 || index >= CoeffUnitChilds.Length)) { return null; }
            return CoeffUnitChilds[index];
        }

        
        public int GetCoeffUnitChildCount()
        {
            if (CoeffUnitChilds == null) { return 0; }
            return CoeffUnitChilds.Length;
        }

        #region Внутренние методы

        /// <summary>
        /// Builds a new list on each call, in a fixed order: country, tariff result, basic tariff,
        /// tariff unit, coefficient value, then coefficient. A null array adds nothing; for
        /// example, two country units and one coefficient, with the rest null, give three items.
        /// Only direct children are listed, and the nested Childs of each item are not walked.
        /// </summary>
        internal List<LogUnitResultCom> GetAllItems()
        {
            List<LogUnitResultCom> allItems = new List<LogUnitResultCom>();
            allItems.AddRange(CountryChilds ?? new CountryUnitCom[0]);           
            allItems.AddRange(TariffResultChilds ?? new TariffResultCom[0]);
            allItems.AddRange(TariffBasicChilds ?? new TariffUnitBasicCom[0]);
            allItems.AddRange(TariffUnitChilds ?? new TariffUnitResultCom[0]);
            allItems.AddRange(CoeffValueUnitChilds ?? new CoeffValueUnitCom[0]);
            allItems.AddRange(CoeffUnitChilds ?? new CoeffUnitCom[0]);

            return allItems;
        }

        #endregion
    }
}
