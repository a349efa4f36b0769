/*
 * Implements ICostConverterSharp for a given date and country, with ConvertTo producing a
 * converted copy and AddConvert accumulating costs into a running sum. AddConvert copies the first
 * non-empty value into an empty sum and adds same-currency values directly. Otherwise it brings
 * both sides to a common currency, chosen by FakeAppModelManager checks, before adding. ConvertTo
 * returns null for null input and otherwise a new CostValueSharp built from the input.
 */
using System;

namespace FenviTo
{
    internal class FakeCostConverter : ICostConverterSharp
    {
        private readonly int _countryLocation;
        private DateTime _onDate = DateTime.Today;
        /// <summary>
        /// Used as the target currency in AddConvert when neither cost matches the
        /// FakeAppModelManager currency checks.
        /// </summary>
        private int _defaultCurrencyId = 840;

        /// <summary>
        /// Protected, so outside code must supply a date and a country; on this path the date stays
        /// today and the country stays 0.
        /// </summary>
        protected FakeCostConverter()
        {
        }

        public FakeCostConverter(DateTime onDate, int countryLocation)
        {
            _onDate = onDate;
            _countryLocation = countryLocation;
        }

        public DateTime Ondate
        {
            get { return _onDate; }
            set { _onDate = value; }
        }

        public int CountryLocation
        {
            get { return _countryLocation; }
        }

        public int DefaultCurrencyId
        {
            get { return _defaultCurrencyId; }
        }

        public void Convert(CostValueSharp cost, int toCurrencyId)
        {
        }

        public CostValueSharp ConvertTo(CostValueSharp cost, int toCurrencyId)
        {
            if (cost == null)
            {
                return null;
            }

            // A new instance is returned even when no conversion is needed.
            if (cost.CurrencyCode == toCurrencyId)
            {
                return new CostValueSharp(cost);
            }
            CostValueSharp res = new CostValueSharp(cost);
            Convert(res, toCurrencyId);
            return res;
        }

        public void AddConvert(CostValueSharp sumCost, CostValueSharp addValue)
        {
            // A null or empty addend leaves the sum unchanged.
            if (addValue == null || addValue.IsEmpty())
            {
                return;
            }

            // An empty sum takes all five fields from the addend, including its currency and
            // rounding, so the first non-empty value decides the sum's currency.
            if (sumCost.IsEmpty())
            {
                sumCost.CurrencyCode = addValue.CurrencyCode;
                sumCost.Round = addValue.Round;
                sumCost.Cost = addValue.Cost;
                sumCost.Vat = addValue.Vat;
                sumCost.CostVat = addValue.CostVat;
                return;
            }

            // Matching currencies add Cost, Vat and CostVat field by field, and the sum keeps its
            // own Round.
            if (sumCost.CurrencyCode == addValue.CurrencyCode)
            {
                sumCost.Cost += addValue.Cost;
                sumCost.Vat += addValue.Vat;
                sumCost.CostVat += addValue.CostVat;
                return;
            }

            // Поиск валюты для конвертации.
            int convertTo = _defaultCurrencyId;
            // The Swiss franc check wins over the dollar check, so a franc sum plus a dollar
            // addend targets 756.
            if (FakeAppModelManager.IsSwissFrank(sumCost) || FakeAppModelManager.IsSwissFrank(addValue))
            {
                convertTo = 756;
            }
            else if (FakeAppModelManager.IsDollar(sumCost) || FakeAppModelManager.IsDollar(addValue))
            {
                convertTo = 840;
            }

            // Both sides are brought to convertTo before adding; an addend already in that
            // currency is used as is, otherwise a converted copy from ConvertTo is added and
            // addValue itself is not reassigned.
            if (sumCost.CurrencyCode != convertTo)
            {
                Convert(sumCost, convertTo);
            }
            CostValueSharp convertedCost = addValue.CurrencyCode == convertTo
                                            ? addValue
                                            : ConvertTo(addValue, convertTo);
            sumCost.Cost += convertedCost.Cost;
            sumCost.Vat += convertedCost.Vat;
            sumCost.CostVat += convertedCost.CostVat;
        }
    }
}
