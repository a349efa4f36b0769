using System.Collections.Generic;

namespace FenviTo
{
    /// <summary>
    /// Описывает результат расчета тарифа.
    /// </summary>
    public class LogUnitResultSharp
    {
        // Комментарий.
        private string _comment = string.Empty;

        // Дочерние компонентные единицы.
        private List<LogUnitResultSharp> _childs = new List<LogUnitResultSharp>();

        /// <summary>
        ///  Комментарий.
        /// </summary>
        public string Comment
        {
            get
            {
                return _comment;
            }

            internal set
            {
                _comment = value;
            }
        }

        /// <summary>
        /// Дочерние компонентные единицы.
        /// </summary>
        public List<LogUnitResultSharp> Childs
        {
            // Children are typed as the base class and may hold any derived result, so a reader
            // needs a type check to reach derived members. The list starts empty, not null.
            get
            {
                return _childs;
            }

            internal set
            {
                _childs = value;
            }
        }
    }
}
