namespace FenviTo
{
	public class RouteHeaderCom : IInputRouteHeaderCom
	{
		public StationCom _STATION_FROM { get; set; } = null;

		public StationCom StationFrom
		{
			get
			{
				return _STATION_FROM;
			}
			set
			{
				_STATION_FROM = value;
			}
		}

		public StationCom _STATION_TO { get; set; } = null;

		public StationCom StationTo
		{
			get
			{
				return _STATION_TO;
			}
			set
			{
				_STATION_TO = value;
			}
		}

		public StationCom[] _STATION_VIAS { get; set; } = new StationCom[0];

		public StationCom[] StationsVia
		{
			get
			{
				return _STATION_VIAS;
			}
			set
			{
				_STATION_VIAS = value;
			}
		}

		public void SetStationsVia(ref StationCom[] stations)
		{
			_STATION_VIAS = stations;
		}

		public StationCom GetStationsViaByIdx(int index)
		{
			return _STATION_VIAS[index];
		}

		public void SetStationsViaByIdx(int index, ref StationCom stations)
		{
			_STATION_VIAS[index] = stations;
		}

		public int GetStationsViaCount()
		{
			return _STATION_VIAS.Length;
		}

		public int _TYPE_FORMATION { get; set; } = 0;

		public int TypeFormation
		{
			get
			{
				return _TYPE_FORMATION;
			}
			set
			{
				_TYPE_FORMATION = value;
			}
		}

		public int _COUNTRY_SOURCE_CODE { get; set; } = 0;

		public int CountrySourceCode
		{
			get
			{
				return _COUNTRY_SOURCE_CODE;
			}
			set
			{
				_COUNTRY_SOURCE_CODE = value;
			}
		}

		public int _COUNTRY_TARGET_CODE { get; set; } = 0;

		public int CountryTargetCode
		{
			get
			{
				return _COUNTRY_TARGET_CODE;
			}
			set
			{
				_COUNTRY_TARGET_CODE = value;
			}
		}
	}

	public class DispatchCom : IDispatchCom
	{
		public int _DISPATCH_TYPE { get; set; } = 0;

		public int DispatchType
		{
			get
			{
				return _DISPATCH_TYPE;
			}
			set
			{
				_DISPATCH_TYPE = value;
			}
		}

		public int _SPEED { get; set; } = 0;

		public int Speed
		{
			get
			{
				return _SPEED;
			}
			set
			{
				_SPEED = value;
			}
		}
	}

	public class CargoCom : ICargoCom
	{
		public int _ETSNG_CODE { get; set; } = 0;

		public int EtsngCode
		{
			get
			{
				return _ETSNG_CODE;
			}
			set
			{
				_ETSNG_CODE = value;
			}
		}

		public int _ETSNG_ADMIN_ID { get; set; } = 0;

		public int EtsngRwAdminId
		{
			get
			{
				return _ETSNG_ADMIN_ID;
			}
			set
			{
				_ETSNG_ADMIN_ID = value;
			}
		}

		public int _GNG_CODE { get; set; } = 0;

		public int GngCode
		{
			get
			{
				return _GNG_CODE;
			}
			set
			{
				_GNG_CODE = value;
			}
		}

		public int _DANGER_CLASS { get; set; } = 0;

		public int DangerClass
		{
			get
			{
				return _DANGER_CLASS;
			}
			set
			{
				_DANGER_CLASS = value;
			}
		}

		public int _DANGER_SUB_CLASS { get; set; } = 0;

		public int DangerSubClass
		{
			get
			{
				return _DANGER_SUB_CLASS;
			}
			set
			{
				_DANGER_SUB_CLASS = value;
			}
		}

		public bool _CARGO_BULK { get; set; } = false;

		public bool CargoBulk
		{
			get
			{
				return _CARGO_BULK;
			}
			set
			{
				_CARGO_BULK = value;
			}
		}

		public bool _CARGO_PERISHABLE = false;

		public bool CargoPerishable
		{
			get
			{
				return _CARGO_PERISHABLE;
			}
			set
			{
				_CARGO_PERISHABLE = value;
			}
		}

		public bool _CARGO_PRECOOLING = false;

		public bool CargoPrecooling
		{
			get
			{
				return _CARGO_PRECOOLING;
			}
			set
			{
				_CARGO_PRECOOLING = value;
			}
		}

		public int[] _OVER_SIZE { get; set; } = new int[0];

		public int[] Oversize
		{
			get
			{
				return _OVER_SIZE;
			}
			set
			{
				_OVER_SIZE = value;
			}
		}

		public float _WEIGHT { get; set; } = 0.0f;

		public float Weight
		{
			get
			{
				return _WEIGHT;
			}
			set
			{
				_WEIGHT = value;
			}
		}

		public void SetOversize(ref int[] size)
		{
			_OVER_SIZE = size;
		}

		public void SetOversize(int size)
		{
			int[] temp_size_arr = new int[_OVER_SIZE.Length + 1];

			for (int i = 0; i < temp_size_arr.Length - 1; i++)
			{
				temp_size_arr[i] = _OVER_SIZE[i];
			}

			temp_size_arr[temp_size_arr.Length - 1] = size;

			_OVER_SIZE = temp_size_arr;
		}

		public int GetOversizeByIdx(int index)
		{
			return _OVER_SIZE[index];
		}

		public void SetOversizeByIdx(int index, ref int oversize)
		{
			_OVER_SIZE[index] = oversize;
		}

		public int GetOversizeCount()
		{
			return _OVER_SIZE.Length;
		}
	}

	public class ContainerCom : IContainerCom
	{
		public RsTypeCom _RS_TYPE { get; set; } = null;

		public RsTypeCom RsType
		{
			get
			{
				return _RS_TYPE;
			}
			set
			{
				_RS_TYPE = value;
			}
		}

		public int _RW_ADMIN_ID { get; set; } = 0;

		public int RwAdminId
		{
			get
			{
				return _RW_ADMIN_ID;
			}
			set
			{
				_RW_ADMIN_ID = value;
			}
		}

		public int _OWNERSHIP { get; set; } = 0;

		public int Ownership
		{
			get
			{
				return _OWNERSHIP;
			}
			set
			{
				_OWNERSHIP = value;
			}
		}

		public float _REAL_FREIGHT_CAPACITY { get; set; } = 0.0f;

		public float RealFreightCapacity
		{
			get
			{
				return _REAL_FREIGHT_CAPACITY;
			}
			set
			{
				_REAL_FREIGHT_CAPACITY = value;
			}
		}

		public string _NUMBER { get; set; } = null;

		public string Number
		{
			get
			{
				return _NUMBER;
			}
			set
			{
				_NUMBER = value;
			}
		}

		public CargoCom[] _CARGOES { get; set; } = new CargoCom[0];

		public CargoCom[] Cargoes
		{
			get
			{
				return _CARGOES;
			}
			set
			{
				_CARGOES = value;
			}
		}

		public void SetCargoes(ref CargoCom[] cargoes)
		{
			_CARGOES = cargoes;
		}

		public CargoCom GetCargoByIdx(int index)
		{
			if (_CARGOES.Length > 0)
			{
				return _CARGOES[index];
			}
			else
			{
				CargoCom cargo = new CargoCom();
				return cargo;
			}
		}

		public void SetCargoByIdx(int index, ref CargoCom cargo)
		{
			_CARGOES[index] = cargo;
		}

		public int GetCargoCount()
		{
			return _CARGOES.Length;
		}
	}

	public class ConsCom : IConsCom
	{
		public System.DateTime _DATE_SCAN { get; set; } = System.DateTime.MinValue;

		public System.DateTime OnDate
		{
			get
			{
				return _DATE_SCAN;
			}
			set
			{
				_DATE_SCAN = value;
			}
		}

		public int _SENDER { get; set; } = 0;

		public int Sender
		{
			get
			{
				return _SENDER;
			}
			set
			{
				_SENDER = value;
			}
		}

		public int _RECIPIENT { get; set; } = 0;

		public int Recipient
		{
			get
			{
				return _RECIPIENT;
			}
			set
			{
				_RECIPIENT = value;
			}
		}

		public int _FORWARDER { get; set; } = 0;

		public int Forwarder
		{
			get
			{
				return _FORWARDER;
			}
			set
			{
				_FORWARDER = value;
			}
		}

		public RouteHeaderCom _ROUTE_HDR { get; set; } = null;

		public RouteHeaderCom RouteHeader
		{
			get
			{
				return _ROUTE_HDR;
			}
			set
			{
				_ROUTE_HDR = value;
			}
		}

		public DispatchCom _DISPATCH { get; set; } = null;

		public DispatchCom Dispatch
		{
			get
			{
				return _DISPATCH;
			}
			set
			{
				_DISPATCH = value;
			}
		}

		public WagonCom[] _WAGONS { get; set; } = new WagonCom[0];

		public WagonCom[] Wagons
		{
			get
			{
				return _WAGONS;
			}
		}

		public void SetWagons(ref WagonCom[] wagons)
		{
			_WAGONS = wagons;
		}

		public WagonCom GetWagonsByIdx(int index)
		{
			if (_WAGONS.Length > 0)
			{
				return _WAGONS[index];
			}
			else
			{
				WagonCom wagon = new WagonCom();
				return wagon;
			}
		}

		public void SetWagonsByIdx(int index, ref WagonCom wagon)
		{
			_WAGONS[index] = wagon;
		}

		public int GetWagonsCount()
		{
			return _WAGONS.Length;
		}

		public uint[] _COEFF_CODES { get; set; } = new uint[0];

		public uint[] CoeffCodes
		{
			get
			{
				return _COEFF_CODES;
			}
			set
			{
				_COEFF_CODES = value;
			}
		}

		public void SetCoeffCodes(ref int[] codes)
		{
			_COEFF_CODES = (uint[])(object)codes;
		}

		public int GetCoeffCodesByIdx(int index)
		{
			return (int)_COEFF_CODES[index];
		}

		public void SetCoeffCodesByIdx(int index, ref int code)
		{
			_COEFF_CODES[index] = (uint)code;
		}

		public int GetCoeffCodesCount()
		{
			return _COEFF_CODES.Length;
		}

		public int _LOCOMOTIVE_TYPE { get; set; } = (int)DispatchLocomotiveEnum.Empty;

		public int LocomotiveType
		{
			get
			{
				return _LOCOMOTIVE_TYPE;
			}
			set
			{
				_LOCOMOTIVE_TYPE = value;
			}
		}
	}

	public class CalcNotificationItemCom : ICalcNotificationItemCom
	{
		public int Category { get; set; }
		public string MessageCode { get; set; }
		public string MessageText { get; set; }
		public string Description { get; set; }
	}

	public class CalcCountInfoCom : ICalcCountInfoCom
	{
		public bool IsOk { get; set; }
		public int CurrentCalcCount { get; set; }
		public int MaximumCalcCount { get; set; }

		internal CalcCountInfoCom(ServiceTariffProviderProxy.CalcCountInfo ci)
		{
			IsOk = ci.IsOk;
			CurrentCalcCount = ci.CurrentCalcCount;
			MaximumCalcCount = ci.MaximumCalcCount;
		}
	}

	public class CoeffBaseCom : ICoeffBaseCom
	{
		public string _Comment { get; set; } = null;

		public string Comment
		{
			get
			{
				return _Comment;
			}
			set
			{
				_Comment = value;
			}
		}

		public LogUnitChildsCom _Childs { get; set; } = null;

		public LogUnitChildsCom Childs
		{
			get
			{
				return _Childs;
			}
			set
			{
				_Childs = value;
			}
		}

		public string _Name { get; set; } = null;

		public string Name
		{
			get
			{
				return _Name;
			}
			set
			{
				_Name = value;
			}
		}

		public string _Formula { get; set; } = null;

		public string Formula
		{
			get
			{
				return _Formula;
			}
			set
			{
				_Formula = value;
			}
		}

		public int _CodeTariff { get; set; } = 0;

		public int CodeTariff
		{
			get
			{
				return _CodeTariff;
			}
			set
			{
				_CodeTariff = value;
			}
		}

		public int _Measure1 { get; set; } = 0;

		public int Measure1
		{
			get
			{
				return _Measure1;
			}
			set
			{
				_Measure1 = value;
			}
		}

		public int _Measure2 { get; set; } = 0;

		public int Measure2
		{
			get
			{
				return _Measure2;
			}
			set
			{
				_Measure2 = value;
			}
		}

		public string _MeasureText { get; set; } = null;

		public string MeasureText
		{
			get
			{
				return _MeasureText;
			}
			set
			{
				_MeasureText = value;
			}
		}
	}

	public class CoeffUnitCom : ICoeffUnitCom
	{
		public string _Comment { get; set; } = null;

		public string Comment
		{
			get
			{
				return _Comment;
			}
			set
			{
				_Comment = value;
			}
		}

		public LogUnitChildsCom _Childs { get; set; } = null;

		public LogUnitChildsCom Childs
		{
			get
			{
				return _Childs;
			}
			set
			{
				_Childs = value;
			}
		}

		public string _Name { get; set; } = null;

		public string Name
		{
			get
			{
				return _Name;
			}
			set
			{
				_Name = value;
			}
		}

		public string _Formula { get; set; } = null;

		public string Formula
		{
			get
			{
				return _Formula;
			}
			set
			{
				_Formula = value;
			}
		}

		public int _Measure1 { get; set; } = 0;

		public int Measure1
		{
			get
			{
				return _Measure1;
			}
			set
			{
				_Measure1 = value;
			}
		}

		public int _Measure2 { get; set; } = 0;

		public int Measure2
		{
			get
			{
				return _Measure2;
			}
			set
			{
				_Measure2 = value;
			}
		}

		public string _MeasureText { get; set; } = null;

		public string MeasureText
		{
			get
			{
				return _MeasureText;
			}
			set
			{
				_MeasureText = value;
			}
		}

		public CostValueCom _OriginalValue { get; set; } = null;

		public CostValueCom OriginalValue
		{
			get
			{
				return _OriginalValue;
			}
			set
			{
				_OriginalValue = value;
			}
		}
	}

	public class CoeffValueUnitCom : ICoeffValueUnitCom
	{
		public string _Comment { get; set; } = null;

		public string Comment
		{
			get
			{
				return _Comment;
			}
			set
			{
				_Comment = value;
			}
		}

		public LogUnitChildsCom _Childs { get; set; } = null;

		public LogUnitChildsCom Childs
		{
			get
			{
				return _Childs;
			}
			set
			{
				_Childs = value;
			}
		}

		public string _Name { get; set; } = null;

		public string Name
		{
			get
			{
				return _Name;
			}
			set
			{
				_Name = value;
			}
		}

		public string _Formula { get; set; } = null;

		public string Formula
		{
			get
			{
				return _Formula;
			}
			set
			{
				_Formula = value;
			}
		}

		public int _CodeTariff { get; set; } = 0;

		public int CodeTariff
		{
			get
			{
				return _CodeTariff;
			}
			set
			{
				_CodeTariff = value;
			}
		}

		public int _Measure1 { get; set; } = 0;

		public int Measure1
		{
			get
			{
				return _Measure1;
			}
			set
			{
				_Measure1 = value;
			}
		}

		public int _Measure2 { get; set; } = 0;

		public int Measure2
		{
			get
			{
				return _Measure2;
			}
			set
			{
				_Measure2 = value;
			}
		}

		public string _MeasureText { get; set; } = null;

		public string MeasureText
		{
			get
			{
				return _MeasureText;
			}
			set
			{
				_MeasureText = value;
			}
		}

		public double _CoeffValue { get; set; } = 0;

		public double CoeffValue
		{
			get
			{
				return _CoeffValue;
			}
			set
			{
				_CoeffValue = value;
			}
		}

		public int _SumBeforeCurrencyCode { get; set; } = 0;

		public int SumBeforeCurrencyCode
		{
			get
			{
				return _SumBeforeCurrencyCode;
			}
			set
			{
				_SumBeforeCurrencyCode = value;
			}
		}

		public double _SumBeforeValue { get; set; } = 0;

		public double SumBeforeValue
		{
			get
			{
				return _SumBeforeValue;
			}
			set
			{
				_SumBeforeValue = value;
			}
		}

		public int _SumAfterCurrencyCode { get; set; } = 0;

		public int SumAfterCurrencyCode
		{
			get
			{
				return _SumAfterCurrencyCode;
			}
			set
			{
				_SumAfterCurrencyCode = value;
			}
		}

		public double _SumAfterValue { get; set; } = 0;

		public double SumAfterValue
		{
			get
			{
				return _SumAfterValue;
			}
			set
			{
				_SumAfterValue = value;
			}
		}

		public int _Round { get; set; } = 2;

		public int Round
		{
			get
			{
				return _Round;
			}
			set
			{
				_Round = value;
			}
		}
	}

	public class CountryResultCom : ICountryResultCom
	{
		public int _CountryCode { get; set; } = 0;

		public int CountryCode
		{
			get
			{
				return _CountryCode;
			}
			set
			{
				_CountryCode = value;
			}
		}

		public string _CountryName { get; set; } = null;

		public string CountryName
		{
			get
			{
				return _CountryName;
			}
			set
			{
				_CountryName = value;
			}
		}

		public CostValueCom _Tariff { get; set; } = null;

		public CostValueCom Tariff
		{
			get
			{
				return _Tariff;
			}
			set
			{
				_Tariff = value;
			}
		}

		public CountryUnitCom[] _CountryUnits { get; set; } = new CountryUnitCom[0];

		public CountryUnitCom[] CountryUnits
		{
			get
			{
				return _CountryUnits;
			}
			set
			{
				_CountryUnits = value;
			}
		}

		public int GetTravelTime()
		{
			for (int i = 0; i < _CountryUnits.Length; i++)
			{
				if (_CountryUnits[i].TransportationKind == 2 || _CountryUnits[i].TransportationKind == 3)  // TransportationKindEnum: 2 - ЖД, 3 - ЖД паромное
				{
					if (_CountryUnits[i].PostType == 3)  // PostType: 3 - Транзит
					{
						return _CountryUnits[i].TravelTime;
					}
				}
			}

			return 0;
		}

		public int GetRouteLength()
		{
			for (int i = 0; i < _CountryUnits.Length; i++)
			{
				if (_CountryUnits[i].TransportationKind == 2 || _CountryUnits[i].TransportationKind == 3)  // TransportationKindEnum: 2 - ЖД, 3 - ЖД паромное
				{
					if (_CountryUnits[i].RouteLength > 0)
					{
						return _CountryUnits[i].RouteLength;
					}
				}
			}

			return 0;
		}

		public CountryUnitCom GetCountryUnitByIdx(int index)
		{
			return _CountryUnits[index];
		}

		public int GetCountryUnitCount()
		{
			return _CountryUnits.Length;
		}
	}

	public class CountryUnitCom : ICountryUnitCom
	{
		public string _Comment { get; set; } = null;

		public string Comment
		{
			get
			{
				return _Comment;
			}
			set
			{
				_Comment = value;
			}
		}

		public LogUnitChildsCom _Childs { get; set; } = null;

		public LogUnitChildsCom Childs
		{
			get
			{
				return _Childs;
			}
			set
			{
				_Childs = value;
			}
		}

		public int _ReasonCalculation { get; set; } = 0;

		public int ReasonCalculation
		{
			get
			{
				return _ReasonCalculation;
			}
			set
			{
				_ReasonCalculation = value;
			}
		}

		public int _CountryCode { get; set; } = 0;

		public int CountryCode
		{
			get
			{
				return _CountryCode;
			}
			set
			{
				_CountryCode = value;
			}
		}

		public string _CountryName { get; set; } = null;

		public string CountryName
		{
			get
			{
				return _CountryName;
			}
			set
			{
				_CountryName = value;
			}
		}

		public int _PostType { get; set; } = 0;

		public int PostType
		{
			get
			{
				return _PostType;
			}
			set
			{
				_PostType = value;
			}
		}

		public int _TranspotationKind { get; set; } = 0;

		public int TransportationKind
		{
			get
			{
				return _TranspotationKind;
			}
			set
			{
				_TranspotationKind = value;
			}
		}

		public int _RouteLength { get; set; } = 0;

		public int RouteLength
		{
			get
			{
				return _RouteLength;
			}
			set
			{
				_RouteLength = value;
			}
		}

		public int _StationFromEsr { get; set; } = 0;

		public int StationFromEsr
		{
			get
			{
				return _StationFromEsr;
			}
			set
			{
				_StationFromEsr = value;
			}
		}

		public int _StationToEsr { get; set; } = 0;

		public int StationToEsr
		{
			get
			{
				return _StationToEsr;
			}
			set
			{
				_StationToEsr = value;
			}
		}

		public CostValueCom _Tariff { get; set; } = new CostValueCom();

		public CostValueCom Tariff
		{
			get
			{
				return _Tariff;
			}
			set
			{
				_Tariff = value;
			}
		}

		public int _TravelTime { get; set; } = 0;

		public int TravelTime
		{
			get
			{
				return _TravelTime;
			}
			set
			{
				_TravelTime = value;
			}
		}

		public float _VatPercentage { get; set; } = 0;

		public float VatPercentage
		{
			get
			{
				return _VatPercentage;
			}
			set
			{
				_VatPercentage = value;
			}
		}

		public bool _IsCalculated { get; set; } = false;

		public bool IsCalculated
		{
			get
			{
				return _IsCalculated;
			}
			set
			{
				_IsCalculated = value;
			}
		}
	}

	public class ConsCalcResultCom : IConsCalcResultCom
	{
		public System.DateTime _OnDate { get; set; } = System.DateTime.MinValue;

		public System.DateTime OnDate
		{
			get
			{
				return _OnDate;
			}
		}

		public RouteConsCom _RouteCons { get; set; } = null;

		public RouteConsCom RouteCons
		{
			get
			{
				return _RouteCons;
			}
		}

		public CountryResultCom[] _CountryResults { get; set; } = new CountryResultCom[0];

		public CountryResultCom[] CountryResults
		{
			get
			{
				return _CountryResults;
			}
		}

		public CalcNotificationItemCom[] _CalcNotification { get; set; } = new CalcNotificationItemCom[0];

		public CalcNotificationItemCom[] CalcNotification
		{
			get
			{
				return _CalcNotification;
			}
		}

		public int _ReasonCalculation { get; set; } = 0;

		public int ReasonCalculation
		{
			get
			{
				return _ReasonCalculation;
			}
		}

		public CostValueCom _Tariff { get; set; } = new CostValueCom();

		public CostValueCom Tariff
		{
			get
			{
				return _Tariff;
			}
		}

		public int _TravelTime { get; set; } = 0;

		public int TravelTime
		{
			get
			{
				return _TravelTime;
			}
		}

		public float _CargoWeight { get; set; } = 0;

		public float CargoWeight
		{
			get
			{
				return _CargoWeight;
			}
		}

		public int _CalcCount { get; set; } = 0;

		public int CalcCount
		{
			get
			{
				return _CalcCount;
			}
		}

		public int _MaximumCalcCount { get; set; } = 0;

		public int MaximumCalcCount
		{
			get
			{
				return _MaximumCalcCount;
			}
		}

		public CountryResultCom GetCountryResultByIdx(int index)
		{
			return _CountryResults[index];
		}

		public int GetCountryResultCount()
		{
			return _CountryResults.Length;
		}

		public CalcNotificationItemCom GetCalcNotificationByIdx(int index)
		{
			return _CalcNotification[index];
		}

		public int GetCalcNotificationCount()
		{
			return _CalcNotification.Length;
		}
	}

	public class CodeTariffCom : ICodeTariffCom
	{
		public uint Code { get; set; } = 0;
		public string Name { get; set; } = null;
	}

	public class CostValueCom : ICostValueCom
	{
		public int _CurrencyCode { get; set; } = 0;

		public int CurrencyCode
		{
			get
			{
				return _CurrencyCode;
			}
		}

		public int _Round { get; set; } = 2;

		public int Round
		{
			get
			{
				return _Round;
			}
		}

		public double _Cost { get; set; } = 0;

		public double Cost
		{
			get
			{
				return _Cost;
			}
		}

		public double _Vat { get; set; } = 0;

		public double Vat
		{
			get
			{
				return _Vat;
			}
		}

		public double _CostVat { get; set; } = 0;

		public double CostVat
		{
			get
			{
				return _CostVat;
			}
		}
	}
}
