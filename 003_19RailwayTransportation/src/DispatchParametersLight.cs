/*
 * Plain settings bag for a dispatch, with four bool flags and three label/code pairs and no
 * behaviour of its own.
 */
using System.Collections.Generic;

namespace TMCalcExtended
{
  internal class DispatchParametersLight
  {
    /// <summary>
    /// Speed and RsTypeFiltered start with an empty label and code 1. IsComeback is a label/code
    /// pair rather than a bool and starts at code 0, and all four flags start false.
    /// </summary>
    private KeyValuePair<string, int> _speed = new KeyValuePair<string, int>(string.Empty, 1);
    public KeyValuePair<string, int> Speed { get { return _speed; } set { _speed = value; } }
    private bool _isConsignorsRoute = false;
    public bool IsConsignorsRoute { get { return _isConsignorsRoute; } set { _isConsignorsRoute = value; } }
    private bool _isAfterDeconcentration = false;
    public bool IsAfterDeconcentration { get { return _isAfterDeconcentration; } set { _isAfterDeconcentration = value; } }
    private bool _isGroupedDispatch = false;
    public bool IsGroupedDispatch {  get { return _isGroupedDispatch; }  set { _isGroupedDispatch = value; } }
    private KeyValuePair<string, int> _isComeback = new KeyValuePair<string, int>(string.Empty, 0);
    public KeyValuePair<string, int> IsComeback {  get { return _isComeback; }  set { _isComeback = value; } }
    private bool _isContSetWagon = false;
    public bool IsContSetWagon {  get { return _isContSetWagon; }  set { _isContSetWagon = value; } }
    private KeyValuePair<string, int> _rsTypeFiltered = new KeyValuePair<string, int>(string.Empty, 1);
    public KeyValuePair<string, int> RsTypeFiltered {  get { return _rsTypeFiltered; }  set { _rsTypeFiltered = value; } }
  }
}
