/*
 * Identifies a station by Id together with a RwAdminId. Station lists use Id, and border detection
 * in RouteLight compares RwAdminId.
 */
namespace TMCalcExtended
{
  internal class StationLight 
  {
    private int _rwAdminId;
    private int _id;
    public StationLight()
    {
    }

    public StationLight(int id)
    {
      _id = id;
    }

    public StationLight(int id, int rwAdminId)
    {
      _rwAdminId = rwAdminId;
      _id = id;
    }

    public int RwAdminId {  get { return _rwAdminId; }  set { _rwAdminId = value; } }

    public int Id {  get { return _id; }  set { _id = value; } }
  }
}
