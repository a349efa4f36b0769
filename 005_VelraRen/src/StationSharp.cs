using System;

namespace FenviTo
{
    /// <summary>
    /// Станция.
    /// </summary>
    public class StationSharp
    {
        // Внутренний идентификатор АО ж/д дороги
        private Int32 _rwAdminId;

        // Код ЕСР станции
        private Int32 _esr;

        /// <summary>
        /// Конструктор.
        /// </summary>
        public StationSharp()
        {}

        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="esr">ЕСР-код.</param>
        /// <param name="rwAdminId">внутренний ID АО (рельсовый путь).</param>
        public StationSharp(Int32 esr, Int32 rwAdminId)
        {
            // The argument order is ESR first, then the administration id. Both are Int32, so
            // swapped arguments still compile.
            _rwAdminId  = rwAdminId;
            _esr        = esr;
        }

        /// <summary>
        /// Внутренний идентификатор АО ж/д дороги.
        /// </summary>
        public Int32 RwAdminId 
        { 
            // The parameterless constructor leaves both codes at zero.
            get
            {
                return _rwAdminId;
            }
            
            set
            { 
                _rwAdminId = value;
            }  
        }

        /// <summary>
        /// Код ЕСР станции.
        /// </summary>
        public Int32 ESR 
        { 
            get
            {
                return _esr;
            }
            
            set
            { 
                _esr = value;
            }  
        }
    }
}
