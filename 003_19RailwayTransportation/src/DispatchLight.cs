/*
 * Describes a dispatch by name, key, base type, category and optional parameters, and displays as
 * its Name.
 */
namespace TMCalcExtended
{
  internal class DispatchLight
  {
    private string _name = string.Empty;
    public string Name { get { return _name; } set { _name = value; } }
    /// <summary>
    /// ConsLight treats 0 as unset and 2 as container-based, so this default of 1 takes the
    /// wagon-based path.
    /// </summary>
    private int _dispatchBaseType = 1;
    public int DispatchBaseType { get { return _dispatchBaseType; } set { _dispatchBaseType = value; } }
    private string _dispatchKey = string.Empty;
    public string DispatchKey { get { return _dispatchKey; } set { _dispatchKey = value; } }
    private DispatchParametersLight _dispatchParameters = null;
    public DispatchParametersLight DispatchParameters { get { return _dispatchParameters; } set { _dispatchParameters = value; } }
    private int _dispatchCategory = 2;
    public int DispatchCategory { get { return _dispatchCategory; } set { _dispatchCategory = value; } }
    public override string ToString()
    {
      return Name;
    }
  }
}
