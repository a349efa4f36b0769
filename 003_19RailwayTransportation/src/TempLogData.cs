/*
 * Holds a single row number as a settable integer property.
 */
namespace TMCalcExtended
{
    class TempLogData
    {
        public int RowNumber {get; set;}
    }
}
