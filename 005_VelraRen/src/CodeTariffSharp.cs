/*
 * Holds one tariff code together with its name; both values can be read by anyone but set only by
 * code in the same assembly, so callers receive them already filled in.
 */
namespace FenviTo
{
    /// <summary>
    /// Данные о тарифном коде
    /// </summary>
    public class CodeTariffSharp
    {
        // Код
        private uint _code;

        // Наименование
        private string _name = string.Empty;

        /// <summary>
        /// Код.
        /// </summary>
        public uint Code
        {
            get
            {
                return _code;
            }
            
            internal set
            {
                _code = value;
            }
        }

        /// <summary>
        /// Наименование.
        /// </summary>
        public string Name
        {
            get
            {
                return _name;
            }
            
            // Name starts as an empty string rather than null, unless assembly code assigns null
            // here.
            internal set
            {
                _name = value;
            }
        }
    }
}
