/*
 * A container entry that uses every field and comparison of BoxBaseLight unchanged.
 */
using System.Runtime.Serialization;

namespace FenviTo
{
    [DataContract]
    class ContainerLight : BoxBaseLight
    {        
    }
}
