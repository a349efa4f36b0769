/*
 * Data contract returned by the calculation-count query: whether the ticket check passed,
 * calculations used so far, the ticket's limit, and an error text.
 */
using System.Runtime.Serialization;

namespace PrivaFen
{
    [DataContract]
    public class CalcCountInfo
    {
        [DataMember]
        public bool IsOk { get; set; }

        [DataMember]
        public int CurrentCalcCount { get; set; }

        [DataMember]
        public int MaximumCalcCount { get; set; }

        [DataMember]
        public string ErrorMessage { get; set; }
    }
}
