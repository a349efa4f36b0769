/*
 * Holds a set of tariff coefficients as a list of (code, value) pairs with a "by default" flag,
 * and converts it to and from the serialisable ConsCoeffLight form. The two-argument constructor
 * and SetCoeff adopt the caller's list as is, while the copy constructor, the ConsCoeffLight
 * constructor and GetLightObject copy it. A shared comparer lets callers match pairs by value
 * alone.
 */
using System;
using System.Collections.Generic;
using System.Linq;



namespace TMCalcExtended
{
    /// <summary>
    /// Класс - коэффициенты из тарифной модели
    /// </summary>
    internal class ConsCoeff
    {
        /// <summary>
        /// Stays true, and the list stays empty, when the object is built from a null
        /// ConsCoeffLight or one without codes.
        /// </summary>
        private bool _isByDefault = true;
        /// <summary>
        /// Список кодов коэффициентов (код_коэффициента,значение)
        /// </summary>
        private List<KeyValuePair<string, int>> _codes = new List<KeyValuePair<string, int>>();

        private static CoeffCodeEqualitiComparer _coeffCodeComparer;

        /// <summary>
        /// Created on first access and reused afterwards, so every caller gets the same comparer
        /// instance.
        /// </summary>
        public static CoeffCodeEqualitiComparer CoeffCodeComparer
        {
            get
            {
                if (_coeffCodeComparer == null)
                    _coeffCodeComparer = new CoeffCodeEqualitiComparer();
                return _coeffCodeComparer;
            }
        }
        
        private ConsCoeff()
        {
        }
        /// <summary>
        /// Инициализация объекта
        /// </summary>
        /// <param name="isByDefault"></param>
        /// <param name="codes"></param>
        public ConsCoeff(bool isByDefault, List<KeyValuePair<string, int>> codes)
        {
            _isByDefault = isByDefault;
            // The caller's list is kept by reference, so changes made through either side are seen
            // by both.
            _codes = codes;
        }
        /// <summary>
        /// клонирование
        /// </summary>
        /// <param name="coeffs"></param>
        public ConsCoeff(ConsCoeff coeffs)
        {
            _isByDefault = coeffs.IsByDefault;
            // ToList gives the clone its own list, and the pairs are structs, so editing one
            // object's list does not reach the other. A null argument throws
            // NullReferenceException.
            _codes = coeffs.Codes.ToList();
        }
        
        public ConsCoeff(ConsCoeffLight light, string root)
        {
            if (light != null && light.Codes != null)
            {
                _isByDefault = light.IsByDefault;
                _codes = light.Codes.ToList();
            }

        }

        /// <summary>
        /// Признак коэффициента "По умолчанию"
        /// </summary>
        public bool IsByDefault
        {
            get { return _isByDefault; }
            private set
            {
                _isByDefault = value;
            }
        }
        /// <summary>
        /// Список кодов коэффициентов (код_коэффициента,значение)
        /// </summary>
        public List<KeyValuePair<string, int>> Codes
        {
            get { return _codes; }
            private set
            {
                _codes = value;
            }
        }

        /// <summary>
        /// Установить список коэффициентов
        /// </summary>
        /// <param name="isByDefault">признак коэффициента "По умолчанию"</param>
        /// <param name="codes">список кодов коэффициентов</param>
        public void SetCoeff(bool isByDefault, List<KeyValuePair<string, int>> codes)
        {
            SetCoeffImpl(isByDefault, codes);
        }
        public ConsCoeffLight GetLightObject()
        {
            // The codes are copied, so the light object can be changed without touching this
            // instance.
            return new ConsCoeffLight
            {
                IsByDefault = _isByDefault,
                Codes = _codes.ToList(),
            };
        }

        #region Helper Methods

        #region Helper Methods - Set

        private void SetCoeffImpl(bool isByDefault, List<KeyValuePair<string, int>> codes)
        {
            _isByDefault = isByDefault;
            _codes = codes;
        }

        #endregion Helper Methods - Set

        #region Helper Methods - Format

        private string ToFormattedString(string delimiter)
        {
            // Only positive values are joined, and the codes are left out. For (A,3), (B,0), (C,7)
            // with ", " the result is "3, 7".
            return String.Join(delimiter, _codes.Where(p => p.Value > 0).Select(p => p.Value.ToString()));
        }



        #endregion Helper Methods - Format

        #endregion Helper Methods
    }

    /// <summary>
    /// Метод сравнения значения коэффициента
    /// </summary>
    internal class CoeffCodeEqualitiComparer : IEqualityComparer<KeyValuePair<string, int>>
    {
        /// <summary>
        /// Keys are ignored, so (A,5) and (B,5) are equal. GetHashCode returns the value, so equal
        /// pairs also hash alike.
        /// </summary>
        public bool Equals(KeyValuePair<string, int> x, KeyValuePair<string, int> y)
        {
            return x.Value == y.Value;
        }

        public int GetHashCode(KeyValuePair<string, int> obj)
        {
            return obj.Value;
        }
    }
}
