/*
 * Gathers one consignment: route header, dispatch, wagons grouped into sets, and rate,
 * coefficient, locomotive and estimation settings. Cargo and weight queries branch on
 * Dispatch.DispatchBaseType. A missing dispatch or 0 gives neutral results, 2 reads cargo from
 * containers carried by wagons, and other values read it from the wagons themselves. Wagons
 * flagged WagonAdditional are left out of weight sums and container listings. GetWagons walks the
 * nested sets, and most queries go through it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace TMCalcExtended
{
  internal class ConsLight
  {
    private string _consId = string.Empty;
    public string ConsId {  get { return _consId; } set { _consId = value; }  }
    private string _name = string.Empty;
    public string Name { get { return _name; } set { _name = value; } }
    private string _description = string.Empty;
    public string Description { get { return _description; } set { _description = value; } }
    private DateTime _modelDate = DateTime.Today.Date;
    public DateTime ModelDate { get { return _modelDate; } set { _modelDate = value; } }
    private DateTime _dateCreated = DateTime.Today.Date;
    public DateTime DateCreated { get { return _dateCreated; } set { _dateCreated = value; } }
    private RouteHeaderConsLight _routeHeader = null;
    public RouteHeaderConsLight RouteHeader {  get { return _routeHeader; } set { _routeHeader = value; }  }
    private DispatchLight _dispatch = null;
    public DispatchLight Dispatch {  get { return _dispatch; } set { _dispatch = value; }  }
    /// <summary>
    /// Each inner list is one set of wagons. GetWagons and GetCargoes replace a null value with an
    /// empty list when enumerated.
    /// </summary>
    private List<List<WagonLight>> _wagonsSet = null;
    public List<List<WagonLight>> WagonsSet {  get { return _wagonsSet; } set { _wagonsSet = value; }  }
    private ConsSpecialRateLight _specialRate = null;
    public ConsSpecialRateLight SpecialRate {  get { return _specialRate; } set { _specialRate = value; }  }
    private ConsCoeffLight _coeffCons = null;
    public ConsCoeffLight CoeffCons {  get { return _coeffCons; } set { _coeffCons = value; }  }
    private ConsLocomotiveLight _locomotive = null;
    public ConsLocomotiveLight Locomotive {  get { return _locomotive; } set { _locomotive = value; }  }
    private ConsCargoEstimationLight _cargoEstimation = null;
    public ConsCargoEstimationLight CargoEstimation {  get { return _cargoEstimation; } set { _cargoEstimation = value; }  }

    public bool IsEmpty()
    {
      // True whenever the weight is zero, which includes a missing dispatch, base type 0 or no
      // wagons.
      return GetCargoTotalWeight() == 0;
    }

    public bool CargoesIsAllSame()
    {
      bool result = true;
      if (Dispatch == null || Dispatch.DispatchBaseType == 0 || _wagonsSet == null || _wagonsSet.Count == 0) //не заполнен универсальный справочник
        return result;
      else if (Dispatch.DispatchBaseType != 2)
      {
        // The reference is the first cargo of the first wagon, additional or not. It is null when
        // that wagon has no cargo.
        CargoLight cg = GetWagons().Select(p => p.Cargoes.FirstOrDefault()).FirstOrDefault();
        // With no reference cargo, the result is true only if no non-additional wagon carries
        // cargo. Otherwise every non-additional wagon must hold cargo, and each cargo must match
        // the reference under CargoLight.Compaire.
        if (cg == null)
          result = GetWagons().FirstOrDefault(p => !p.WagonAdditional & p.Cargoes.Count > 0) == null;
        else 
          result = GetWagons().FirstOrDefault(p => !p.WagonAdditional & (p.Cargoes.Count == 0 || p.Cargoes.FirstOrDefault(q => !CargoLight.Compaire(cg, q)) != null)) == null;
      }
      else if (Dispatch.DispatchBaseType == 2)
      {
        // The same test runs over containers of non-additional wagons, except that an empty
        // container does not break the match.
        CargoLight cg = GetContainers().Select(p => p.Cargoes.FirstOrDefault()).FirstOrDefault();
        if (cg == null)
          result = GetContainers().FirstOrDefault(p => p.Cargoes.Count > 0) == null;
        else 
          result = GetContainers().FirstOrDefault(p => p.Cargoes.FirstOrDefault(q => !CargoLight.Compaire(cg, q)) != null) == null;
      }  

      return result;
    }

    public int WagonsCount()
    {
      // Counts additional wagons too, across all sets.
      return GetWagons().Count();
    }

    public float GetCargoTotalWeight()
    {
      float result = 0;
      if (_dispatch == null || _dispatch.DispatchBaseType == 0 || WagonsSet == null) return result;
      // Base type 2 sums per container, and other types sum per wagon; both skip additional
      // wagons.
      if (_dispatch.DispatchBaseType == 2)
        result = GetContainers().Sum(q => q.GetCargoTotalWeight());
      else
        result = GetWagons().Where(p => !p.WagonAdditional).Sum(q => q.GetCargoTotalWeight());
      return result;
    }

    public float GetCargoTotalWeight(List<WagonLight> wagons)
    {
      float result = 0;
      // Follows the parameterless overload but reads the given wagons instead of WagonsSet.
      if (_dispatch == null || _dispatch.DispatchBaseType == 0 || wagons == null) return result;
      if (_dispatch.DispatchBaseType == 2)
        result = wagons.Where(p => !p.WagonAdditional).Sum(p => p.Containers.Sum(q => q.GetCargoTotalWeight()));
      else
        result = wagons.Where(p => !p.WagonAdditional).Sum(q => q.GetCargoTotalWeight());
      return result;
    }

    public float GetEquipmentTotalWeight()
    {
      float result = 0;
      // Equipment weight is zero for container dispatches, so only wagon-based types add it up.
      if (_dispatch == null || _dispatch.DispatchBaseType == 0 || _dispatch.DispatchBaseType == 2 || WagonsSet == null)    
        return result;
      result = WagonsSet.Sum(x => x.Where(p => !p.WagonAdditional).Sum(p => p.EquipmentWeight));
      return result;
    }

    public IEnumerable<WagonLight> GetWagons()
    {
      // Runs on first enumeration, not at call time, because the method is an iterator; after that
      // WagonsSet is no longer null.
      if (_wagonsSet == null) _wagonsSet = new List<List<WagonLight>>();
      foreach (var set in _wagonsSet)
        foreach (var wagon in set) 
          yield return wagon;
    }

    public IEnumerable<ContainerLight> GetContainers()
    {
      foreach (var wagon in GetWagons().Where(p => !p.WagonAdditional))
        foreach (var container in wagon.Containers) 
          yield return container;
    }

    public IEnumerable<CargoLight> GetCargoes()
    {
      if (_wagonsSet == null) _wagonsSet = new List<List<WagonLight>>();
      foreach (var wSet in _wagonsSet)
      {
        foreach (var wagon in wSet)
        {
          // Checked per wagon. Additional wagons are not skipped here, and in container mode a
          // wagon's own Cargoes are ignored.
          if (_dispatch != null && _dispatch.DispatchBaseType == 2)
          {
            foreach (var cont in wagon.Containers)
            {
              foreach (var cargo in cont.Cargoes) 
                yield return cargo;
            }
            continue;
          }
          foreach (var cargo in wagon.Cargoes) 
            yield return cargo;
        }
      }
    }
  }
}
