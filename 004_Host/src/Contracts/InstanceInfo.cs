/*
 * Data contract each client sends to identify its user, its version and the product key that picks
 * the license and tariffs.
 */
using System;
using System.Runtime.Serialization;

namespace PrivaFen
{
    [DataContract]
    public class InstanceInfo
    {
        [DataMember]
        public string UserName { get; set; } = string.Empty;

        /// <summary>
        /// No default is set here; the ticket fill calls ToString on it, so a client must supply
        /// it.
        /// </summary>
        [DataMember]
        public Version InstanceVersion { get; set; }

        [DataMember]
        public string ProductKey { get; set; } = string.Empty;
    }
}
