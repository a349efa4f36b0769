/*
 * Declares the COM-visible contracts that a COM client uses to describe a consignment and to read
 * back its calculated results. The input interfaces (route header, dispatch, cargo, container,
 * consignment) have settable properties, and the result interfaces expose only getters. Each array
 * has a whole-array setter, a by-index getter and setter, and a count method, so a client can fill
 * and read the array one element at a time. Each Guid fixes an interface's IID and each DispId
 * fixes a member's dispatch number, so changing either breaks clients already built against them.
 */
using System;
using System.Runtime.InteropServices;

namespace FenviTo
{
	/// <summary>
	/// Stations via can be supplied whole through the StationsVia property or SetStationsVia, or
	/// one element at a time through SetStationsViaByIdx.
	/// </summary>
	[Guid("11ba93f1-37c7-4234-91ad-111e6c30f96e")]
	[ComVisible(true)]
	public interface IInputRouteHeaderCom
	{
		[DispId(1)]
		StationCom StationFrom { get; set; }

		[DispId(2)]
		StationCom StationTo { get; set; }

		[DispId(3)]
		StationCom[] StationsVia { get; set; }

		[DispId(4)]
		int TypeFormation { get; set; }

		[DispId(5)]
		int CountrySourceCode { get; set; }

		[DispId(6)]
		int CountryTargetCode { get; set; }

		[DispId(7)]
		void SetStationsVia(ref StationCom[] stations);

		[DispId(8)]
		StationCom GetStationsViaByIdx(int index);

		[DispId(9)]
		void SetStationsViaByIdx(int index, ref StationCom stations);

		/// <summary>
		/// Gives the element count that callers use with GetStationsViaByIdx and
		/// SetStationsViaByIdx.
		/// </summary>
		[DispId(10)]
		int GetStationsViaCount();
	}

	/// <summary>
	/// Despite its name this is an ordinary custom interface, separate from the COM IDispatch
	/// interface.
	/// </summary>
	[Guid("dcebf404-59c7-4ede-853b-98db49686539")]
	[ComVisible(true)]
	public interface IDispatchCom
	{
		[DispId(1)]
		int DispatchType { get; set; }

		[DispId(2)]
		int Speed { get; set; }
	}

	[Guid("efe80e43-65d2-4c79-890a-aa8b8618d506")]
	[ComVisible(true)]
	public interface ICargoCom
	{
		[DispId(1)]
		int EtsngCode { get; set; }

		[DispId(2)]
		int EtsngRwAdminId { get; set; }

		[DispId(3)]
		int GngCode { get; set; }

		[DispId(4)]
		int DangerClass { get; set; }

		[DispId(5)]
		int DangerSubClass { get; set; }

		[DispId(6)]
		bool CargoBulk { get; set; }

		[DispId(7)]
		bool CargoPerishable { get; set; }

		[DispId(8)]
		bool CargoPrecooling { get; set; }

		/// <summary>
		/// Can be set as a whole array, as a single int through the second SetOversize, or element
		/// by element through SetOversizeByIdx.
		/// </summary>
		[DispId(9)]
		int[] Oversize { get; set; }

		[DispId(10)]
		float Weight { get; set; }

		[DispId(11)]
		void SetOversize(ref int[] size);

		/// <summary>
		/// COM has no overloading, so type-library export gives this method a decorated name, while
		/// late-bound callers can still reach it by DispId 12.
		/// </summary>
		[DispId(12)]
		void SetOversize(int size);

		[DispId(13)]
		int GetOversizeByIdx(int index);

		[DispId(14)]
		void SetOversizeByIdx(int index, ref int oversize);

		[DispId(15)]
		int GetOversizeCount();
	}

	[Guid("8f9f8201-4c50-4c56-9e01-71520977da00")]
	[ComVisible(true)]
	public interface IContainerCom
	{
		[DispId(1)]
		RsTypeCom RsType { get; set; }

		[DispId(2)]
		int RwAdminId { get; set; }

		[DispId(3)]
		int Ownership { get; set; }

		[DispId(4)]
		float RealFreightCapacity { get; set; }

		[DispId(5)]
		string Number { get; set; }

		/// <summary>
		/// Cargoes can be replaced whole or changed per element through SetCargoByIdx, with
		/// GetCargoCount giving the element count.
		/// </summary>
		[DispId(6)]
		CargoCom[] Cargoes { get; set; }

		[DispId(7)]
		void SetCargoes(ref CargoCom[] cargoes);

		[DispId(8)]
		CargoCom GetCargoByIdx(int index);

		[DispId(9)]
		void SetCargoByIdx(int index, ref CargoCom cargo);

		[DispId(10)]
		int GetCargoCount();
	}

	[Guid("76459b89-f833-43d2-bcbb-0365388442bf")]
	[ComVisible(true)]
	public interface IConsCom
	{
		[DispId(1)]
		DateTime OnDate { get; set; }

		[DispId(2)]
		RouteHeaderCom RouteHeader { get; set; }
		[DispId(3)]
		DispatchCom Dispatch { get; set; }
		/// <summary>
		/// Wagons has no setter, so a client fills it only through SetWagons or SetWagonsByIdx.
		/// </summary>
		[DispId(4)]
		WagonCom[] Wagons { get; }

		[DispId(5)]
		int Sender { get; set; }

		[DispId(6)]
		int Recipient { get; set; }

		[DispId(7)]
		int Forwarder { get; set; }

		/// <summary>
		/// CoeffCodes is a uint array, while SetCoeffCodes and the by-index accessors take and
		/// return int.
		/// </summary>
		[DispId(8)]
		uint[] CoeffCodes { get; set; }

		[DispId(9)]
		int LocomotiveType { get; set; }
		
		[DispId(10)]
		void SetWagons(ref WagonCom[] wagons);

		[DispId(11)]
		void SetCoeffCodes(ref int[] codes);

		[DispId(12)]
		WagonCom GetWagonsByIdx(int index);

		[DispId(13)]
		void SetWagonsByIdx(int index, ref WagonCom wagon);

		[DispId(14)]
		int GetWagonsCount();

		[DispId(15)]
		int GetCoeffCodesByIdx(int index);

		[DispId(16)]
		void SetCoeffCodesByIdx(int index, ref int code);

		[DispId(17)]
		int GetCoeffCodesCount();
	}

	[Guid("e61c490b-1dcf-4a48-968a-2d6dc3dfe823")]
	[ComVisible(true)]
	public interface ICountryResultCom
	{
		[DispId(1)]
		int CountryCode { get; }

		[DispId(2)]
		string CountryName { get; }

		[DispId(3)]
		CostValueCom Tariff { get; }

		[DispId(4)]
		CountryUnitCom[] CountryUnits { get; }

		/// <summary>
		/// Travel time and route length are methods here, whereas ICountryUnitCom exposes them as
		/// properties.
		/// </summary>
		[DispId(5)]
		int GetTravelTime();

		[DispId(6)]
		int GetRouteLength();

		[DispId(7)]
		CountryUnitCom GetCountryUnitByIdx(int index);

		[DispId(8)]
		int GetCountryUnitCount();
	}

	[Guid("22d5538a-39b8-4939-8dab-7bf6a0bffa32")]
	[ComVisible(true)]
	public interface ICountryUnitCom
	{
		[DispId(1)]
		string Comment { get; }

		[DispId(2)]
		LogUnitChildsCom Childs { get; }

		[DispId(3)]
		int ReasonCalculation { get; }

		[DispId(4)]
		int CountryCode { get; }

		[DispId(5)]
		string CountryName { get; }

		/// <summary>
		/// DispId 6 is not used in this interface; dispatch numbers only need to be unique within
		/// an interface, not contiguous.
		/// </summary>
		[DispId(7)]
		int PostType { get; }

		[DispId(8)]
		int TransportationKind { get; }

		[DispId(9)]
		int RouteLength { get; }

		[DispId(10)]
		int StationFromEsr { get; }

		[DispId(11)]
		int StationToEsr { get; }

		[DispId(12)]
		CostValueCom Tariff { get; }

		[DispId(13)]
		int TravelTime { get; }

		[DispId(14)]
		float VatPercentage { get; }

		[DispId(15)]
		bool IsCalculated { get; }
	}

	/// <summary>
	/// The members this interface shares with ICoeffValueUnitCom and ICoeffUnitCom have the same
	/// DispIds in all three, so a late-bound client reading them gets the same numbers whichever of
	/// the three it holds.
	/// </summary>
	[Guid("54f9b8e1-4315-4229-8816-de9594a345d2")]
	[ComVisible(true)]
	public interface ICoeffBaseCom
	{
		[DispId(1)]
		string Comment { get; }

		[DispId(2)]
		LogUnitChildsCom Childs { get; }

		[DispId(3)]
		string Name { get; }

		[DispId(4)]
		string Formula { get; }

		[DispId(5)]
		int CodeTariff { get; }

		[DispId(8)]
		int Measure1 { get; }

		[DispId(9)]
		int Measure2 { get; }

		[DispId(10)]
		string MeasureText { get; }
	}

	[Guid("e9e8322c-036f-4ddd-a20a-7c06888d5bae")]
	[ComVisible(true)]
	public interface ICoeffValueUnitCom
	{
		[DispId(1)]
		string Comment { get; }

		[DispId(2)]
		LogUnitChildsCom Childs { get; }

		[DispId(3)]
		string Name { get; }

		[DispId(4)]
		string Formula { get; }

		[DispId(5)]
		int CodeTariff { get; }

		[DispId(8)]
		int Measure1 { get; }

		[DispId(9)]
		int Measure2 { get; }

		[DispId(10)]
		string MeasureText { get; }

		[DispId(11)]
		double CoeffValue { get; }

		/// <summary>
		/// The before and after sums each carry their own currency code, so the two values can be
		/// in different currencies.
		/// </summary>
		[DispId(12)]
		int SumBeforeCurrencyCode { get; }

		[DispId(13)]
		double SumBeforeValue { get; }

		[DispId(14)]
		int SumAfterCurrencyCode { get; }

		[DispId(15)]
		double SumAfterValue { get; }

		[DispId(16)]
		int Round { get; }
	}

	[Guid("4f60de31-4623-4cb7-a299-906b16b7136f")]
	[ComVisible(true)]
	public interface ICoeffUnitCom
	{
		[DispId(1)]
		string Comment { get; }

		[DispId(2)]
		LogUnitChildsCom Childs { get; }

		[DispId(3)]
		string Name { get; }

		[DispId(4)]
		string Formula { get; }

		[DispId(8)]
		int Measure1 { get; }

		[DispId(9)]
		int Measure2 { get; }

		[DispId(10)]
		string MeasureText { get; }

		/// <summary>
		/// ICoeffUnitCom has no CodeTariff member, and DispId 5 is left free.
		/// </summary>
		[DispId(13)]
		CostValueCom OriginalValue { get; }
	}

	[Guid("46e693d8-8062-4cce-b344-768e23500b53")]
	[ComVisible(true)]
	public interface IConsCalcResultCom
	{
		[DispId(1)]
		DateTime OnDate { get; }

		[DispId(2)]
		RouteConsCom RouteCons { get; }

		[DispId(3)]
		CountryResultCom[] CountryResults { get; }

		[DispId(4)]
		CalcNotificationItemCom[] CalcNotification { get; }

		[DispId(5)]
		int ReasonCalculation { get; }

		[DispId(6)]
		CostValueCom Tariff { get; }

		[DispId(7)]
		int TravelTime { get; }

		[DispId(8)]
		float CargoWeight { get; }

		/// <summary>
		/// These two members are declared ahead of DispIds 9 to 12, which late binding ignores
		/// because it goes by number. For early-bound clients the vtable layout follows declaration
		/// order, so reordering these members breaks those clients even when the DispIds stay the
		/// same.
		/// </summary>
		[DispId(13)]
		int CalcCount { get; }

		[DispId(14)]
		int MaximumCalcCount { get; }

		[DispId(9)]
		CountryResultCom GetCountryResultByIdx(int index);

		[DispId(10)]
		int GetCountryResultCount();

		[DispId(11)]
		CalcNotificationItemCom GetCalcNotificationByIdx(int index);

		[DispId(12)]
		int GetCalcNotificationCount();
	}

	[Guid("8971d9de-bf3c-43a6-bd5a-ca243988d2c1")]
	[ComVisible(true)]
	public interface ICalcNotificationItemCom
	{
		[DispId(1)]
		int Category { get; }

		[DispId(2)]
		string MessageCode { get; }

		[DispId(3)]
		string MessageText { get; }

		[DispId(4)]
		string Description { get; }
	}

	/// <summary>
	/// Reports a flag together with the current and maximum calculation counts.
	/// </summary>
	[Guid("8c8d3294-71c3-4470-8eb6-b6a6e85a0ee7")]
	[ComVisible(true)]
	public interface ICalcCountInfoCom
	{
		[DispId(1)]
		bool IsOk { get; }

		[DispId(2)]
		int CurrentCalcCount { get; }

		[DispId(3)]
		int MaximumCalcCount { get; }
	}

	[Guid("3728959e-53c0-45d2-a126-1150b5713aa7")]
	[ComVisible(true)]
	public interface ICodeTariffCom
	{
		[DispId(1)]
		uint Code { get; }

		[DispId(2)]
		string Name { get; }
	}

	[Guid("6a4658cb-d3df-4f5e-bc74-a759bc1976a4")]
	[ComVisible(true)]
	public interface ICostValueCom
	{
		[DispId(1)]
		int CurrencyCode { get; }

		[DispId(2)]
		int Round { get; }

		[DispId(3)]
		double Cost { get; }

		[DispId(4)]
		double Vat { get; }

		[DispId(5)]
		double CostVat { get; }
	}

	/// <summary>
	/// A plain .NET interface with no Guid or ComVisible attribute. Convert has no return value,
	/// unlike ConvertTo, which returns a CostValueSharp. AddConvert takes a running sum and a value
	/// to add to it.
	/// </summary>
	public interface ICostConverterSharp
	{
		int DefaultCurrencyId
		{
			get;
		}

		void Convert(CostValueSharp cost, int toCurrencyId);

		CostValueSharp ConvertTo(CostValueSharp cost, int toCurrencyId);

		void AddConvert(CostValueSharp sumCost, CostValueSharp addValue);
	}
}
