/*
 * Describes a rolling stock type by id, name, freight capacity, minimum axis count and a
 * user-modified flag, and can carry a related CargoLight.
 */
using System.Runtime.Serialization;

namespace TMCalcExtended
{
  [DataContract]
  internal class RsTypeLight
  {
    /// <summary>
    /// DataMember sits on the fields, so serialized names follow the field names, including
    /// _reightCapacity behind FreightCapacity.
    /// </summary>
    [DataMember]
    private int _rollingStockId = 0;
    [DataMember]
    private string _name;
    [DataMember]
    private float _reightCapacity = 0;
    [DataMember]
    private int _axisMin = 0;
    [DataMember]
    private bool _isUserModified = false;
    [DataMember]
    private CargoLight _asCargo = null;

    public int RollingStockId {  get { return _rollingStockId; }  set { _rollingStockId = value; } }

    public string Name {  get { return _name; }  set { _name = value; } }

    public float FreightCapacity {  get { return _reightCapacity; }  set { _reightCapacity = value; } }

    public int AxisMin {  get { return _axisMin; }  set { _axisMin = value; } }

    public bool IsUserModified {  get { return _isUserModified; }  set { _isUserModified = value; } }

    public CargoLight AsCargo { get { return _asCargo; } set { _asCargo = value; } }
  }
}
