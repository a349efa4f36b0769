using System;

namespace FenviTo
{
    /// <summary>
    /// Описывает результат расчета тарифа для единицы расчета.
    /// </summary>
    public class TariffUnitResultSharp : TariffResultSharp
    {
        // Схема предоставления тарифа.
        private String _schema = String.Empty;
        // Суб-схема предоставления тарифа.
        private String _subSchema = String.Empty;
        // Название схемы предоставления тарифа.
        private String _schemaName = String.Empty;
        // Признак первичного тарифа
        private Boolean _isByTariffGuide;
        // Количество вагонов для перевозки.
        private Int32 _wagonCount;
        // Количество контейнеров для перевозки.
        private Int32 _containerCount;
        // Расчетный вес вагонов.
        private Double _wagonWeightCalc;
        // Расчетный вес груза.
        private Double _wagonCargoWeight;
        // Ставка базового тарифа и сумма базового тарифа
        private Tuple<Int32, Decimal> _basicTariff = new Tuple<Int32, Decimal>(0, Decimal.Zero);
        /// <summary>
        /// Схема предоставления тарифа.
        /// </summary>
        public String Schema
        {
            // Schema, SubSchema and SchemaName start as empty strings, not null.
            get
            {
                return _schema;
            }

            internal set
            {
                _schema = value;
            }
        }
        /// <summary>
        /// Суб-схема предоставления тарифа.
        /// </summary>
        public String SubSchema
        {
            get
            {
                return _subSchema;
            }

            internal set
            {
                _subSchema = value;
            }
        }
        /// <summary>
        /// Название схемы предоставления тарифа.
        /// </summary>
        public String SchemaName
        {
            get
            {
                return _schemaName;
            }

            internal set
            {
                _schemaName = value;
            }
        }


        /// <summary>
        /// Признак первичного тарифа
        /// </summary>
        public Boolean IsByTariffGuide
        {
            // Stays false unless set.
            get
            {
                return _isByTariffGuide;
            }

            internal set
            {
                _isByTariffGuide = value;
            }
        }


        /// <summary>
        /// Количество вагонов для перевозки.
        /// </summary>
        public Int32 WagonCount
        {
            // Wagon and container counts stay zero until assigned.
            get
            {
                return _wagonCount;
            }
            
            internal set
            {
                _wagonCount = value;
            }
        }

        /// <summary>
        /// Количество контейнеров для перевозки.
        /// </summary>
        public Int32 ContainerCount
        {
            get
            {
                return _containerCount;
            }
            
            internal set
            {
                _containerCount = value;
            }
        }

        /// <summary>
        /// Расчетный вес вагонов.
        /// </summary>
        public Double WagonWeightCalc
        {
            // Weights here are Double, unlike CargoWeight in ConsCalcResultSharp, which is float.
            get
            {
                return _wagonWeightCalc;
            }
            
            internal set
            {
                _wagonWeightCalc = value;
            }
        }

        /// <summary>
        /// Расчетный вес груза.
        /// </summary>
        public Double WagonCargoWeight
        {
            get
            {
                return _wagonCargoWeight;
            }
            
            internal set
            {
                _wagonCargoWeight = value;
            }
        }

        /// <summary>
        /// Ставка базового тарифа и сумма базового тарифа
        /// </summary>        
        public Tuple<Int32, Decimal> BasicTariff 
        { 
            // Tariff, Measure and TariffUnit are inherited from TariffResultSharp; BasicTariff is
            // a separate pair that defaults to 0 and zero.
            get
            {
                return _basicTariff;
            }
            
            internal set
            { 
                _basicTariff = value;
            }  
        }
    }
}
