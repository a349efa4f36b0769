/*
 * Internal per-segment tariff settings whose post type and transportation kind are enum-typed.
 * This is the typed counterpart of the Int32 fields in TariffSegmentSettingsCom.
 */
using System;

namespace FenviTo
{
    internal class TariffSegmentSettingsLight
    {
        public Int32 RwAdminId
        {
            get; set;
        }
        public Int32 TariffLenght
        {
            get; set;
        }
        public PostsTypeEnum PostType
        {
            get; set;
        }
        public TransportationKindEnum TransportationKind
        {
            get; set;
        }
    }
}
