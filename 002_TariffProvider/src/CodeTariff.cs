/*
 * Serializable entry for a tariff code, with its numeric code, name, parent code, mode, display
 * flag, scheme usage and priority. The numeric members are uint, so they cannot hold negative
 * values. The class only carries data and has no logic.
 */
namespace LordaLia.Tariff.TariffProviderContracts
{
    using System.Runtime.Serialization;

    [DataContract]
    public class CodeTariff
    {
        /// <summary>
        /// The explicit zero initializers equal the uint default. A code-built entry and a
        /// deserialized one without these members therefore look the same.
        /// </summary>
        private uint _code = 0;
        [DataMember]
        public uint Code
        {
            get { return _code; }
            set { _code = value; }
        }

        /// <summary>
        /// Starts empty only for code-built entries. Deserialization skips this initializer, so
        /// Name can arrive null.
        /// </summary>
        string _name = string.Empty;
        [DataMember]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        uint _parentCode = 0;
        [DataMember]
        public uint ParentCode
        {
            get { return _parentCode; }
            set { _parentCode = value; }
        }

        uint _mode = 0;
        [DataMember]
        public uint Mode
        {
            get { return _mode; }
            set { _mode = value; }
        }

        bool _isShowInDoc;
        [DataMember]
        public bool IsShowInDoc
        {
            get { return _isShowInDoc; }
            set { _isShowInDoc = value; }
        }

        uint _schemeUsing;
        [DataMember]
        public uint SchemeUsing
        {
            get { return _schemeUsing; }
            set { _schemeUsing = value; }
        }

        uint _priority = 0;
        [DataMember]
        public uint Priority
        {
            get { return _priority; }
            set { _priority = value; }
        }
    }
}
