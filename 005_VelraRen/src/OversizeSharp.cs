namespace FenviTo
{
    /// <summary>
    /// Габаритность груза/оборудования.
    /// </summary>
    public class OversizeSharp
    {
        // Слева \ снизу
        private int _bottom;
        
        // Сбоку \ справа
        private int _side;
        
        // Вверх \ сверху
        private int _top;

        // Оборудование. Дополнительное.
        private int _extra;

        /// <summary>
        /// Слева \ снизу.
        /// </summary>
        public int Bottom
        {
            // Setters are public and unchecked, so any int, negative included, is stored as given.
            get { return _bottom; }
            set { _bottom = value; }
        }

        /// <summary>
        /// Сбоку \ справа.
        /// </summary>
        public int Side
        {
            get { return _side; }
            set { _side = value; }
        }

        /// <summary>
        /// Вверх \ сверху.
        /// </summary>
        public int Top
        {
            get { return _top; }
            set { _top = value; }
        }

        /// <summary>
        /// Оборудование. Дополнительное.
        /// </summary>
        public int Extra
        {
            get { return _extra; }
            set { _extra = value; }
        }

        /// <summary>
        /// Узнать, присутствует ли искл. габ.
        /// </summary>
        /// <returns>true - присутствует, false - отсутствует.</returns>
        public bool IsOversized()
        {
            // Any nonzero side counts, negative values included; only all four at zero means
            // normal size. Bottom 0, Side 0, Top 2, Extra 0 is oversized.
            if (_bottom != 0 || _side != 0 || _top != 0 || _extra != 0)
                return true;
            return false;
        }
    }
}
