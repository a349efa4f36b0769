/*
 * Stores four oversize degrees in the fixed order bottom, side, top, extra, which array input,
 * array output and text all follow.
 */
using System.Runtime.Serialization;

namespace TMCalcExtended
{
  [DataContract]
  internal class OversizeLight
  {
    /// <summary>
    /// The private fields carry DataMember, so serialization uses them directly and their names
    /// define the contract.
    /// </summary>
    [DataMember]
    private int _bottom;
    [DataMember]
    private int _side;
    [DataMember]
    private int _top;
    [DataMember]
    private int _extra;

    public static bool Compaire(OversizeLight oversize1, OversizeLight oversize2)
    {
      bool result = false;
      // Two nulls count as equal and one null as unequal; otherwise all four degrees must match.
      if (oversize1 == null && oversize2 == null)
        result = true;
      else if (oversize1 == null || oversize2 == null)
        result = false;
      else result = oversize1.Bottom == oversize2.Bottom &&
        oversize1.Side == oversize2.Side &&
        oversize1.Top == oversize2.Top &&
        oversize1.Extra == oversize2.Extra;
      return result;
    }

    public int Bottom {  get { return _bottom; }  set { _bottom = value; } }

    public int Side {  get { return _side; }  set { _side = value; } }

    public int Top {  get { return _top; }  set { _top = value; } }

    public int Extra { get { return _extra; } set { _extra = value; } }

    public void SetOversize(int[] oversize)
    {
      // Any array not of exactly four elements throws ArgumentException before a field changes.
      if (oversize.Length != 4)
        throw new System.ArgumentException("Invalid oversize array length!");
      _bottom = oversize[0];
      _side = oversize[1];
      _top = oversize[2];
      _extra = oversize[3];
    }

    public int[] GetDegreeOversized()
    {
      return new int[] { _bottom, _side, _top, _extra };
    }

    public bool IsOversized()
    {
      return _bottom != 0 | _side != 0 | _top != 0 | _extra != 0;
    }

    public override string ToString()
    {
      // Digits are joined with no separator, so 0, 2, 0, 1 gives "0201", and all zeros give an
      // empty string.
      return IsOversized() ? $"{_bottom}{_side}{_top}{_extra}" : string.Empty;
    }
  }
}
