using System.Collections.Generic;

namespace TMCalcExtended
{
    /// <summary>
    /// Коды подвижного состава крупнотоннажных контейнеров (20-, 30-, 40- и 45-футовые)
    /// </summary>
    internal static class ContainerCodes
    {
        public static readonly HashSet<int> LargeContainerCodes = new HashSet<int> { 20, 30, 40, 45 };
    }
}
