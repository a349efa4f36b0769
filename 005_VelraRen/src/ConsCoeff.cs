/*
 * Keeps a coefficient selection: whether the default applies and which coded entries were picked.
 * It converts to and from ConsCoeffLight, copying the code list in both directions. It also
 * exposes a shared comparer that matches entries by numeric id alone, which
 * ConsCoeffLight.CompareTo uses when intersecting lists.
 */
using System.Collections.Generic;
using System.Linq;

namespace FenviTo
{
    class ConsCoeff
    {
        bool _isByDefault = true;
        List<KeyValuePair<string, int>> _codes = new List<KeyValuePair<string, int>>();

        /// <summary>
        /// The comparer is created on first access and then reused for every caller.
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

        ConsCoeff()
        {
        }

        /// <summary>
        /// Stores the caller's list itself, not a copy, so later edits to that list show through
        /// Codes. SetCoeff does the same.
        /// </summary>
        public ConsCoeff(bool isByDefault, List<KeyValuePair<string, int>> codes)
        {
            _isByDefault = isByDefault;
            _codes = codes;
        }

        /// <summary>
        /// Конструктор копирования
        /// </summary>
        public ConsCoeff(ConsCoeff coeffs)
        {
            _isByDefault = coeffs.IsByDefault;
            _codes = coeffs.Codes.ToList();
        }

        /// <summary>
        /// If light or its Codes is null, the defaults stay: IsByDefault is true and the list is
        /// empty.
        /// </summary>
        public ConsCoeff(ConsCoeffLight light, string root)
        {
            if (light != null && light.Codes != null)
            {
                _isByDefault = light.IsByDefault;
                _codes = light.Codes.ToList();
            }
        }

        public bool IsByDefault
        {
            get { return _isByDefault; }
            private set { _isByDefault = value; }
        }

        public List<KeyValuePair<string, int>> Codes
        {
            get { return _codes; }
            private set { _codes = value; }
        }

        public void SetCoeff(bool isByDefault, List<KeyValuePair<string, int>> codes)
        {
            SetCoeffImpl(isByDefault, codes);
        }

        /// <summary>
        /// The returned object gets its own copy of the list, so editing it does not change this
        /// coefficient.
        /// </summary>
        public ConsCoeffLight GetLightObject()
        {
            return new ConsCoeffLight()
            {
                IsByDefault = _isByDefault,
                Codes = _codes.ToList()
            };
        }

        void SetCoeffImpl(bool isByDefault, List<KeyValuePair<string, int>> codes)
        {
            _isByDefault = isByDefault;
            _codes = codes;
        }

        string ToFormattedString(string delimiter)
        {
            return string.Join(delimiter, _codes.Where(p => p.Value > 0).Select(p => p.Value.ToString()));
        }

        static CoeffCodeEqualitiComparer _coeffCodeComparer;
    }

    class CoeffCodeEqualitiComparer : IEqualityComparer<KeyValuePair<string, int>>
    {
        /// <summary>
        /// Keys are ignored, so ("a", 5) and ("b", 5) are equal. GetHashCode returns the id so that
        /// equal items share a hash.
        /// </summary>
        public bool Equals(KeyValuePair<string, int> x, KeyValuePair<string, int> y)
        {
            return (x.Value == y.Value);
        }

        public int GetHashCode(KeyValuePair<string, int> obj)
        {
            return obj.Value;
        }
    }
}
