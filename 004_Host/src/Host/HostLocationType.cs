/*
 * Enumeration of host locations; its only value is Prod.
 */
namespace PrivaFen
{
    internal enum HostLocationType
    {
        Prod,
    }
}
