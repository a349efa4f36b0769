/*
 * COM-facing per-segment tariff settings: administration id, tariff length, post type and
 * transportation kind, all as Int32. TariffSegmentSettingsLight holds the same fields with
 * enum-typed kinds.
 */
using System;
using System.Runtime.InteropServices;

namespace FenviTo
{
    [ComVisible(true),
    Guid("83550dbb-83ad-4d47-812e-711d29a90ea4"),
    ClassInterface(ClassInterfaceType.None)]
    public class TariffSegmentSettingsCom : ITariffSegmentSettingsCom
    {
        public Int32 RwAdminId
        {
            get; set;
        }

        public Int32 TariffLenght
        {
            get; set;
        }

        public Int32 PostType
        {
            get; set;
        }

        public Int32 TransportationKind
        {
            get; set;
        }
    }
}
