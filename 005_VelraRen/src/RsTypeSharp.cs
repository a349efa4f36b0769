using System;

namespace FenviTo
{
    /// <summary>
    /// Тип подвижного состава.
    /// </summary>
    public class RsTypeSharp
    {
        // Тип подвижного состава
        private Int32 _rollingStockId;

        /// <summary>
        /// Тип подвижного состава.
        /// </summary>
        public Int32 RollingStockId 
        { 
            // Public setter with no check; zero until assigned.
            get
            {
                return _rollingStockId;
            }
            
            set
            { 
                _rollingStockId = value;
            }  
        }
    }
}
