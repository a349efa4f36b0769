/*
 * Declares the contract enums; ReasonCalculationEnum is the only one marked Flags, though the
 * other three also give their non-zero members distinct single-bit values.
 */
#pragma warning disable 1591

namespace LordaLia.Tariff.TariffProviderContracts {
    [global::System.Flags()]
    public enum ReasonCalculationEnum {
        
        DirectRoute = 1,
        
        BackRoute = 2,
        
        WagonsSupply = 4,
        
        /// <summary>
        /// 7 is 1 + 2 + 4, so All equals DirectRoute | BackRoute | WagonsSupply.
        /// </summary>
        All = 7,
    }

    public enum RsReplacesEnum {
        
        None = 0,
        
        RefInsteadCoveredRequest = 1,
        
        RefInsteadCoveredPlan = 2,
        
        RefInsteadThermos = 4,
        
        ThermosInsteadCoveredPlan = 8,
        
        SpecialInsteadCoveredPlan = 16,
    }

    public enum PostsTypeEnum {
        
        Auto = 0,
        
        PostInternal = 1,
        
        PostTaTa = 2,
        
        Post3Ta = 4,
        
        Post33 = 8,
    }

    public enum TransportationKindEnum {
        
        /// <summary>
        /// Auto is 0, the default value of an unassigned field of this type.
        /// </summary>
        Auto = 0,
        
        Normal = 128,
        
        Transit = 64,
        
        Exports = 32,
        
        Imports = 16,
    }
}
