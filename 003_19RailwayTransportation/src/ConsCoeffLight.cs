/*
 * Holds a coefficient choice, either a default flag or a list of label/code pairs, and orders such
 * choices for sorting.
 */
using System.Collections.Generic;
using System.Linq;

namespace TMCalcExtended
{
  internal class ConsCoeffLight:System.IComparable<ConsCoeffLight>
  {
    private bool _isByDefault = true;
    public bool IsByDefault { get { return _isByDefault; } set { _isByDefault = value; } }
    private List<KeyValuePair<string, int>> _codes = new List<KeyValuePair<string, int>>();
    public List<KeyValuePair<string, int>> Codes { get { return _codes; } set { _codes = value; } }

    public override string ToString()
    {
      // Shows a fixed default label when the flag is set, and otherwise only how many codes are
      // held.
      return _isByDefault ? "По умолчанию" : _codes.Count.ToString();
    }

    public string ToFormattedString(string delimiter)
    {
      // Only positive codes are printed, so codes 3, 0 and 7 with delimiter ", " give "3, 7".
      return string.Join(delimiter, _codes.Where(p => p.Value > 0).Select(p => p.Value.ToString()));
    }

    public int CompareTo(ConsCoeffLight y)
    {
      // Null sorts below this instance, and a default-flagged instance sorts before a non-default
      // one. Two default ones compare equal, and two non-default ones come out ordered by code
      // count.
      int result;
      if (y == null) result = 1;
      else 
        if (_isByDefault == y.IsByDefault && _isByDefault) result = 0;
        else if (_isByDefault != y.IsByDefault) result = _isByDefault ? -1 : 1;
        else if (_codes.Count == y.Codes.Count && _codes.Intersect(y.Codes, ConsCoeff.CoeffCodeComparer).Count() == _codes.Count) 
          result = 0; 
        else 
          result = _codes.Count - y.Codes.Count;
      return result;
    }
  }
}
