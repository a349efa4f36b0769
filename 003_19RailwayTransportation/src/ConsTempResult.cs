namespace TMCalcExtended
{
    /// <summary>
    /// Строка результата 2.5: поля через "#"
    /// </summary>
    class ConsTempResult
    {
        public int Code { get; set; }
        public int NormDoc { get; set; }
        public decimal UnitSumAfter { get; set; }
        public int Volume { get; set; }
        public int MinWeight { get; set; }
        public int Measure { get; set; }
        public int CurrencyCountryCode { get; set; }
        public int SpecTarif { get; set; }
        public int Round { get; set; }
        public int UnitRound { get; set; }
        public double Weight { get; set; }
        public decimal UnitVAT { get; set; }
        public decimal SumVAT { get; set; }
        public decimal UnknownField { get; set; }
        /// <summary>
        /// Not part of the '#' line. It only links the row back to its log entry.
        /// </summary>
        public LogUnitResult Source { get; set; }

        /// <summary>
        /// Fields are joined in this fixed order, which is the line format; reordering or adding
        /// one shifts every later field. Decimals and doubles use the current culture, so the
        /// decimal separator depends on it.
        /// </summary>
        public override string ToString()
        {
            return string.Join("#", Code, NormDoc, UnitSumAfter, Volume, MinWeight, Measure, CurrencyCountryCode, SpecTarif,
                Round, UnitRound, Weight, UnitVAT, SumVAT, UnknownField);
        }
    }
}
