/*
 * Data contract container type that adds nothing to what BoxBaseSharp provides.
 */
using System.Runtime.Serialization;

namespace FenviTo
{
    [DataContract]
    public class ContainerSharp : BoxBaseSharp
    {
    }
}
