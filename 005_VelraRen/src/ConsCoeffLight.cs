/*
 * A lightweight coefficient selection used for display and comparison, ordered so that default
 * selections come first.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace FenviTo
{
    class ConsCoeffLight: IComparable<ConsCoeffLight>
    {
        bool _isByDefault = true;
        List<KeyValuePair<string, int>> _codes = new List<KeyValuePair<string, int>>();

        public bool IsByDefault
        {
            get { return _isByDefault; }
            set { _isByDefault = value; }
        }

        public List<KeyValuePair<string, int>> Codes
        {
            get { return _codes; }
            set { _codes = value; }
        }

        /// <summary>
        /// A default selection shows the default label; otherwise the text is the number of codes,
        /// e.g. "4".
        /// </summary>
        public override string ToString()
        {
            return _isByDefault ? "По умолчанию" : _codes.Count.ToString();
        }

        public string ToFormattedString(string delimiter)
        {
            // Ids of 0 or below are skipped, so values 3, 0 and 5 joined with ";" give "3;5".
            return string.Join(delimiter, _codes.Where(p => p.Value > 0).Select(p => p.Value.ToString()));
        }

        public int CompareTo(ConsCoeffLight y)
        {
            // A null argument sorts first, and a default selection sorts before a non-default one.
            // Two non-default selections of different sizes are ordered by the difference in
            // count, e.g. 3 codes against 5 gives -2.
            if (y == null)
                return 1;
            if (_isByDefault && y.IsByDefault && _isByDefault == y.IsByDefault) return 0;
            if (_isByDefault != y.IsByDefault) return _isByDefault? -1 : 1;
            if (_codes.Count == y.Codes.Count 
                && _codes.Intersect(y.Codes, ConsCoeff.CoeffCodeComparer).Count() == _codes.Count)
                return 0;
            return _codes.Count - y.Codes.Count;
        }
    }
}
