/*
 * Converts consignment, route and calculation-result data between four shapes: the calculation's
 * Light classes, the tariff provider contract types, the network Com classes and the shared Sharp
 * classes. A request travels from ConsLight into the provider's Consignment and route contracts.
 * The provider's result comes back as a ConsCalcResultInner holding a tree of log units, which
 * then goes out as Com or Sharp objects; inbound Com and Sharp consignments are rebuilt into
 * ConsLight. The only state is a read-only dictionary that picks a converter for each log unit by
 * its runtime type. Most enums pass by numeric cast, and a few map values or fall back to a
 * default member.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using FenviTo.ServiceTariffProviderProxy;

namespace FenviTo
{
	/// <summary>
	/// Преобразователь типов
	/// сервиса расчета из представления сервиса провайдера тарифов в
	/// представление сервиса расчета
	/// </summary>
	static class TypesConverter
	{
		#region Преобразование перечислений
		
		/// <summary>
		/// Casts the int by number. C# enum casts do not check range, so an int with no matching
		/// member passes through as an unnamed enum value. Each plain converter in this region
		/// relies on both sides giving their members the same numbers.
		/// </summary>
		private static LordaLia.Tariff.TariffProviderContracts.FormationPlanEnum FormationPlanConvert(int plan)
		{
			return (LordaLia.Tariff.TariffProviderContracts.FormationPlanEnum)plan;
		}

		private static LordaLia.Tariff.TariffProviderContracts.TransportationKindEnum TransportationKindConvert(int vid)
		{
			return (LordaLia.Tariff.TariffProviderContracts.TransportationKindEnum)vid;
		}

		private static LordaLia.Tariff.TariffProviderContracts.PostsTypeEnum PostsTypeConvert(int kind)
		{
			return (LordaLia.Tariff.TariffProviderContracts.PostsTypeEnum)kind;
		}

		private static LordaLia.Tariff.TariffProviderContracts.RsReplacesEnum RsReplacesConvert(int purpose)
		{
			return (LordaLia.Tariff.TariffProviderContracts.RsReplacesEnum)purpose;
		}

		private static LordaLia.Tariff.TariffProviderContracts.OwnershipTypeEnum OwnershipTypeConvert(int purpose)
		{
			return (LordaLia.Tariff.TariffProviderContracts.OwnershipTypeEnum)purpose;
		}

		/// <summary>
		/// Folds the single value Small into Wagonload before it reaches the provider, and casts
		/// every other code unchanged. For example, (int)Small comes out as Wagonload, so Small
		/// never reaches the provider through this method.
		/// </summary>
		private static LordaLia.Tariff.TariffProviderContracts.DispatchTypeEnum DispatchTypeConvert(int baseType)
		{
			if (baseType == (int)LordaLia.Tariff.TariffProviderContracts.DispatchTypeEnum.Small)
			{
				return LordaLia.Tariff.TariffProviderContracts.DispatchTypeEnum.Wagonload;
			}
			else
			{
				return (LordaLia.Tariff.TariffProviderContracts.DispatchTypeEnum)baseType;
			}
		}

		private static LordaLia.Tariff.TariffProviderContracts.DispatchComeBackEnum DispatchComeBackConvert(int comeBack)
		{
			return (LordaLia.Tariff.TariffProviderContracts.DispatchComeBackEnum)comeBack;
		}

		/// <summary>
		/// The test uses the calculation-side DispatchSpeedEnum.Freight but returns the contract's
		/// Freight. Freight is therefore matched by name even if the two enums give it different
		/// numbers, while every other speed is cast by number.
		/// </summary>
		private static LordaLia.Tariff.TariffProviderContracts.DispatchSpeedEnum DispatchSpeedConvert(int speed)
		{
			if (speed == (int)DispatchSpeedEnum.Freight)
			{
				return LordaLia.Tariff.TariffProviderContracts.DispatchSpeedEnum.Freight;
			}
			else
			{
				return (LordaLia.Tariff.TariffProviderContracts.DispatchSpeedEnum)speed;
			}
		}

		private static LordaLia.Tariff.TariffProviderContracts.DispatchLocomotiveEnum DispatchLocomotiveConvert(int locomotive)
		{
			return (LordaLia.Tariff.TariffProviderContracts.DispatchLocomotiveEnum)locomotive;
		}
		#endregion

		#region Преобразование из класса расчета в класс провайдера тарифов

		/// <summary>
		/// The header is always converted. Comments, the custom-route flag and the supply, to and
		/// back legs are copied only when route.IsCalculated() is true, so an uncalculated route
		/// goes out as a header alone. route and its Header must be non-null, but any leg may be
		/// null, because ConvertToTariffRoute returns null for it.
		/// </summary>
		internal static LordaLia.Tariff.TariffProviderContracts.RouteCons ConvertToTariffRouteCons(RouteConsLight route)
		{
			LordaLia.Tariff.TariffProviderContracts.RouteCons tariffRoute =
				new LordaLia.Tariff.TariffProviderContracts.RouteCons(ConvertToTariffRouteHeader(route.Header));
			if (route.IsCalculated() == true)
			{
				tariffRoute.Comments = route.Comments;
				tariffRoute.IsCustomRoute = route.IsCustomRoute;
				tariffRoute.RouteSupply = ConvertToTariffRoute(route.RouteSupply);
				tariffRoute.RouteTo = ConvertToTariffRoute(route.RouteTo);
				tariffRoute.RouteBack = ConvertToTariffRoute(route.RouteBack);
			}
			return tariffRoute;
		}

		/// <summary>
		/// Builds the provider consignment from a ConsLight whose estimation, dispatch, locomotive,
		/// route header, special rate, coefficients and wagon set must all be non-null. The wagon
		/// list is passed to the dispatch conversion as well, to derive the dispatch category. The
		/// WagonsSet entry is a collection initializer, so it calls Add on the collection the new
		/// Consignment already holds, passing the whole converted list, instead of assigning a new
		/// collection.
		/// </summary>
		internal static LordaLia.Tariff.TariffProviderContracts.Consignment ConvertToTariffConsignment(ConsLight cons)
		{
			return new LordaLia.Tariff.TariffProviderContracts.Consignment
			{
				DateCreated = cons.DateCreated,
				CargoEstimation = ConvertToTariffCargoEstimation(cons.CargoEstimation),
				Dispatch = ConvertToTariffDispatch(cons.Dispatch, cons.WagonsSet),
				Locomotive = ConvertToTariffLocomotive(cons.Locomotive),
				ModelDate = cons.ModelDate,
				RouteHeader = ConvertToTariffRouteHeader(cons.RouteHeader),
				SpecialRate = ConvertToTariffSpecialRate(cons.SpecialRate),
				CoeffCons = ConvertToTariffCoeffCons(cons.CoeffCons),
				WagonsSet = { ConvertToTariffWagons(cons.WagonsSet) }
			};
		}

		/// <summary>
		/// Sends only the int code (.Value) of each KeyValuePair and drops the name key. A null
		/// ViaStations list is allowed and leaves the contract's via list as the constructor made
		/// it. C# chooses between this and the RouteHeaderConsLight overload by the argument's
		/// compile-time type, so a RouteHeaderConsLight held in a RouteHeaderLight variable comes
		/// here and loses its supply and back stations.
		/// </summary>
		internal static LordaLia.Tariff.TariffProviderContracts.RouteHeader ConvertToTariffRouteHeader(RouteHeaderLight header)
		{
			LordaLia.Tariff.TariffProviderContracts.RouteHeader result = new LordaLia.Tariff.TariffProviderContracts.RouteHeader
			{
				TypeFormation = FormationPlanConvert(header.TypeFormation.Value),
				CountrySource = new LordaLia.Tariff.TariffProviderContracts.Country { Code = header.CountrySource.Value },
				CountryTarget = new LordaLia.Tariff.TariffProviderContracts.Country { Code = header.CountryTarget.Value },
				StationFrom = ConvertToTariffStationExt(header.StationFrom),
				StationTo = ConvertToTariffStationExt(header.StationTo)
			};
			if (header.ViaStations != null)
			{
				header.ViaStations.ForEach(p => result.ViaStations.Add(ConvertToTariffStationExt(p)));
			}
			return result;
		}

		/// <summary>
		/// Treats a supply or back station as unset when it is null or its Id is 0, and sends null
		/// for it. For example, a StationToBack with Id 0 becomes null. The source, target, from
		/// and to fields are converted unconditionally, so they must be present.
		/// </summary>
		internal static LordaLia.Tariff.TariffProviderContracts.RouteHeaderCons ConvertToTariffRouteHeader(RouteHeaderConsLight header)
		{
			LordaLia.Tariff.TariffProviderContracts.RouteHeaderCons result = new LordaLia.Tariff.TariffProviderContracts.RouteHeaderCons
			{
				TypeFormation = FormationPlanConvert(header.TypeFormation.Value),
				CountrySource = new LordaLia.Tariff.TariffProviderContracts.Country { Code = header.CountrySource.Value },
				CountryTarget = new LordaLia.Tariff.TariffProviderContracts.Country { Code = header.CountryTarget.Value },
				StationFrom = ConvertToTariffStationExt(header.StationFrom),
				StationTo = ConvertToTariffStationExt(header.StationTo),
				StationFromWagonsSupply = header.StationFromWagonsSupply == null ? null : (header.StationFromWagonsSupply.Id == 0 ? null : ConvertToTariffStationExt(header.StationFromWagonsSupply)),
				StationToBack = header.StationToBack == null ? null : (header.StationToBack.Id == 0 ? null : ConvertToTariffStationExt(header.StationToBack))
			};
			if (header.ViaStations != null)
			{
				header.ViaStations.ForEach(p => result.ViaStations.Add(ConvertToTariffStationExt(p)));
			}
			return result;
		}

		/// <summary>
		/// Pre-sizes the result to the input count and converts each wagon in order, so positions
		/// match the source list. A null list throws.
		/// </summary>
		private static List<LordaLia.Tariff.TariffProviderContracts.Wagon> ConvertToTariffWagons(List<WagonLight> wagons)
		{
			List<LordaLia.Tariff.TariffProviderContracts.Wagon> result = new List<LordaLia.Tariff.TariffProviderContracts.Wagon>(wagons.Count);
			wagons.ForEach(p => result.Add(ConvertToTariffWagon(p)));
			return result;
		}

		/// <summary>
		/// A missing equipment or wagon oversize is replaced by a new OversizeLight, so the
		/// contract always receives an Oversize object, carrying whatever defaults OversizeLight
		/// has. Purpose and substitution send only their int codes, and substitution passes through
		/// RsReplacesConvert.
		/// </summary>
		private static LordaLia.Tariff.TariffProviderContracts.Wagon ConvertToTariffWagon(WagonLight wagon)
		{
			OversizeLight equipOversize = wagon.EquipOversize ?? new OversizeLight();
			OversizeLight wagonOversize = wagon.WagonOversize ?? new OversizeLight();
			LordaLia.Tariff.TariffProviderContracts.Wagon tariffWagon = new LordaLia.Tariff.TariffProviderContracts.Wagon
			{
				Axis = wagon.Axis,
				Containers = ConvertToTariffContainers(wagon.Containers),
				EquipmentWeight = wagon.EquipmentWeight,
				EscortCount = wagon.EscortCount,
				EquipOversize = new LordaLia.Tariff.TariffProviderContracts.Oversize
				{
					Bottom = equipOversize.Bottom,
					Side = equipOversize.Side,
					Top = equipOversize.Top,
					Extra = equipOversize.Extra
				},
				WagonOversize = new LordaLia.Tariff.TariffProviderContracts.Oversize
				{
					Bottom = wagonOversize.Bottom,
					Side = wagonOversize.Side,
					Top = wagonOversize.Top,
					Extra = wagonOversize.Extra
				},
				PurposeWagonUsing = wagon.PurposeWagonUsing.Value,
				RealFreightCapacity = wagon.RealFreightCapacity,
				Substitution = RsReplacesConvert(wagon.Substitution.Value),
				WagonAdditional = wagon.WagonAdditional
			};
			// Runs after the initializer, so for any property set in both places the value copied
			// from the BoxBaseLight side wins.
			FillTariffBoxBase(tariffWagon, wagon);
			return tariffWagon;
		}

		private static List<LordaLia.Tariff.TariffProviderContracts.Container> ConvertToTariffContainers(List<ContainerLight> containers)
		{
			List<LordaLia.Tariff.TariffProviderContracts.Container> result = new List<LordaLia.Tariff.TariffProviderContracts.Container>(containers.Count);
			containers.ForEach(p => result.Add(ConvertToTariffContainer(p)));
			return result;
		}

		/// <summary>
		/// A container has no fields of its own here; everything it carries comes from
		/// FillTariffBoxBase.
		/// </summary>
		private static LordaLia.Tariff.TariffProviderContracts.Container ConvertToTariffContainer(ContainerLight container)
		{
			LordaLia.Tariff.TariffProviderContracts.Container tariffContainer = new LordaLia.Tariff.TariffProviderContracts.Container();
			FillTariffBoxBase(tariffContainer, container);
			return tariffContainer;
		}

		/// <summary>
		/// Copies the fields that wagons and containers share, so it serves both converters.
		/// Cargoes and RsType must be non-null. Owner, Ownership and RwAdminId send their int
		/// codes, and the Light RwAdminId lands in the contract's RegRwAdmin.
		/// </summary>
		private static void FillTariffBoxBase(LordaLia.Tariff.TariffProviderContracts.BoxBase boxBase, BoxBaseLight boxBaseLight)
		{
			boxBase.Cargoes = ConvertToTariffCargoes(boxBaseLight.Cargoes);
			boxBase.Number = boxBaseLight.Number;
			boxBase.Owner = boxBaseLight.Owner.Value;
			boxBase.Ownership = OwnershipTypeConvert(boxBaseLight.Ownership.Value);
			boxBase.RealFreightCapacity = boxBaseLight.RealFreightCapacity;
			boxBase.RegRwAdmin = boxBaseLight.RwAdminId.Value;
			boxBase.RsType = new LordaLia.Tariff.TariffProviderContracts.RsType
			{
				RollingStockId = boxBaseLight.RsType.RollingStockId
			};
		}

		/// <summary>
		/// Keeps one entry per cargo in order, including null entries, because ConvertToTariffCargo
		/// returns null for a null cargo. The list itself must not be null.
		/// </summary>
		private static List<LordaLia.Tariff.TariffProviderContracts.Cargo> ConvertToTariffCargoes(List<CargoLight> cargoes)
		{
			List<LordaLia.Tariff.TariffProviderContracts.Cargo> result = new List<LordaLia.Tariff.TariffProviderContracts.Cargo>(cargoes.Count);
			cargoes.ForEach(p => result.Add(ConvertToTariffCargo(p)));
			return result;
		}

		/// <summary>
		/// Returns null for a null cargo instead of throwing. A missing Oversize is replaced by a
		/// default OversizeLight, so the contract cargo always has an Oversize object.
		/// </summary>
		private static LordaLia.Tariff.TariffProviderContracts.Cargo ConvertToTariffCargo(CargoLight cargo)
		{
			LordaLia.Tariff.TariffProviderContracts.Cargo result = null;
			if (cargo != null)
			{
				OversizeLight oversize = cargo.Oversize ?? new OversizeLight();
				result = new LordaLia.Tariff.TariffProviderContracts.Cargo
				{
					CargoBulk = cargo.CargoBulk,
					CargoPerishable = cargo.CargoPerishable,
					CargoPreсooling = cargo.CargoPreсooling,
					DangerClass = cargo.DangerClass,
					DangerSubClass = cargo.DangerSubClass,
					EtsngCode = cargo.EtsngCode,
					EtsngRwAdmin = cargo.EtsngRwAdminId,
					GngCode = cargo.GngCode,
					Oversize = new LordaLia.Tariff.TariffProviderContracts.Oversize
					{
						Bottom = oversize.Bottom,
						Side = oversize.Side,
						Top = oversize.Top,
						Extra = oversize.Extra
					},
					RealWeight = cargo.RealWeight,
					WeightMin = cargo.WeightMin
				};
			}
			return result;
		}

		/// <summary>
		/// Returns null for a null route. Otherwise it follows the same rule as the consignment
		/// route: the header always, and the lengths, trace and per-administration segments only
		/// when the route is calculated. In that case RouteTrace and RwAdminsSegments must be
		/// non-null.
		/// </summary>
		private static LordaLia.Tariff.TariffProviderContracts.Route ConvertToTariffRoute(RouteLight route)
		{
			LordaLia.Tariff.TariffProviderContracts.Route result = null;
			if (route != null)
			{
				result = new LordaLia.Tariff.TariffProviderContracts.Route(ConvertToTariffRouteHeader(route.Header));
				if (route.IsCalculated() == true)
				{
					result.RouteLength = route.RouteLength;
					result.RouteTariffLength = route.RouteTariffLength;
					result.RouteTrace = ConvertToTariffRouteTrace(route.RouteTrace);
					result.RwAdminsSegments = ConvertToTariffRouteSegments(route.RwAdminsSegments);
				}
			}
			return result;
		}

		private static List<LordaLia.Tariff.TariffProviderContracts.RouteSegment> ConvertToTariffRouteSegments(List<RouteSegmentLight> segments)
		{
			List<LordaLia.Tariff.TariffProviderContracts.RouteSegment> result =
				new List<LordaLia.Tariff.TariffProviderContracts.RouteSegment>(segments.Count);
			segments.ForEach(p => result.Add(ConvertToTariffRouteSegment(p)));
			return result;
		}

		/// <summary>
		/// Converts both end stations and sends the posts type and transportation kind as int codes
		/// through the numeric-cast converters.
		/// </summary>
		private static LordaLia.Tariff.TariffProviderContracts.RouteSegment ConvertToTariffRouteSegment(RouteSegmentLight seg)
		{
			return new LordaLia.Tariff.TariffProviderContracts.RouteSegment
			{
				FirstStation = ConvertToTariffStationExt(seg.FirstStation),
				LastStation = ConvertToTariffStationExt(seg.LastStation),
				RealLength = seg.RealLength,
				TariffLength = seg.TariffLength,
				PostsType = PostsTypeConvert(seg.PostsType.Value),
				TransportationKind = TransportationKindConvert(seg.TransportationKind.Value)
			};
		}

		/// <summary>
		/// Keeps the trace points in order, each with its distance and converted station. A null
		/// trace list throws.
		/// </summary>
		private static List<LordaLia.Tariff.TariffProviderContracts.RouteTrace> ConvertToTariffRouteTrace(List<RouteTraceLight> trace)
		{
			List<LordaLia.Tariff.TariffProviderContracts.RouteTrace> result = new List<LordaLia.Tariff.TariffProviderContracts.RouteTrace>(trace.Count);
			trace.ForEach(p => result.Add(new LordaLia.Tariff.TariffProviderContracts.RouteTrace
			{
				Distance = p.Distance,
				Station = ConvertToTariffStationExt(p.Station)
			}));
			return result;
		}
		
		/// <summary>
		/// Carries only the station Id and its RwAdminId into the contract constructor. A null
		/// station throws.
		/// </summary>
		private static LordaLia.Tariff.TariffProviderContracts.Station ConvertToTariffStationExt(StationLight station)
		{
			return new LordaLia.Tariff.TariffProviderContracts.Station(station.Id, station.RwAdminId);
		}

		/// <summary>
		/// The category is not stored on DispatchLight. It is computed by GetDispatchCategory from
		/// the consignment's wagons, so changing the wagon set can change the category that is
		/// sent. The base type goes through DispatchTypeConvert, which turns Small into Wagonload.
		/// </summary>
		private static LordaLia.Tariff.TariffProviderContracts.Dispatch ConvertToTariffDispatch(DispatchLight dispatch, List<WagonLight> wagons)
		{
			return new LordaLia.Tariff.TariffProviderContracts.Dispatch
			{
				DispatchBaseType = DispatchTypeConvert(dispatch.DispatchBaseType),
				DispatchCategory = dispatch.GetDispatchCategory(wagons),
				DispatchParameters = ConvertToTariffDispatchParameters(dispatch.DispatchParameters)
			};
		}

		/// <summary>
		/// IsComeback and Speed send their int codes through the enum converters, and the boolean
		/// flags are copied as they are.
		/// </summary>
		private static LordaLia.Tariff.TariffProviderContracts.DispatchParameters ConvertToTariffDispatchParameters(DispatchParametersLight parameters)
		{
			return new LordaLia.Tariff.TariffProviderContracts.DispatchParameters
			{
				IsAfterDeconcentration = parameters.IsAfterDeconcentration,
				IsComeback = DispatchComeBackConvert(parameters.IsComeback.Value),
				IsConsignorsRoute = parameters.IsConsignorsRoute,
				IsContSetWagon = parameters.IsContSetWagon,
				Speed = DispatchSpeedConvert(parameters.Speed.Value)
			};
		}

		/// <summary>
		/// Forwarder, recipient and sender send their int codes; the two user-entered coefficients
		/// are copied unchanged.
		/// </summary>
		private static LordaLia.Tariff.TariffProviderContracts.ConsSpecialRate ConvertToTariffSpecialRate(ConsSpecialRateLight rate)
		{
			return new LordaLia.Tariff.TariffProviderContracts.ConsSpecialRate
			{
				Forwarder = rate.Forwarder.Value,
				Recipient = rate.Recipient.Value,
				Sender = rate.Sender.Value,
				UserCoeffEmptyWagonMileage = rate.UserCoeffEmptyWagonMileage,
				UserRatePaymentUseWagon = rate.UserRatePaymentUseWagon
			};
		}

		private static LordaLia.Tariff.TariffProviderContracts.ConsCargoEstimation ConvertToTariffCargoEstimation(ConsCargoEstimationLight estimation)
		{
			return new LordaLia.Tariff.TariffProviderContracts.ConsCargoEstimation
			{
				CurrencyId = estimation.CurrencyId.Value,
				Value = estimation.Value
			};
		}

		/// <summary>
		/// Only the declared locomotive type is sent, by code through DispatchLocomotiveConvert.
		/// The Com conversion below reuses this result as an int.
		/// </summary>
		private static LordaLia.Tariff.TariffProviderContracts.ConsLocomotive ConvertToTariffLocomotive(ConsLocomotiveLight locomotive)
		{
			return new LordaLia.Tariff.TariffProviderContracts.ConsLocomotive
			{
				DeclaredType = DispatchLocomotiveConvert(locomotive.DeclaredType.Value)
			};
		}

		/// <summary>
		/// When IsByDefault is set, the result is an empty array whatever Codes holds; otherwise
		/// each code's int Value is cast to uint. In the default unchecked context a negative code
		/// wraps, so -1 becomes 4294967295. ConvertToConsCoeffLight sets IsByDefault again exactly
		/// when it receives an empty array, so the two directions agree.
		/// </summary>
		private static uint[] ConvertToTariffCoeffCons(ConsCoeffLight coeff)
		{
			return coeff.IsByDefault ? new uint[0] : coeff.Codes.Select(p => (uint)p.Value).ToArray();
		}
		#endregion

		#region Преобразование из класса провайдера тарифов в класс расчета

		/// <summary>
		/// Maps provider enums back to the calculation-side enums by number. Unlike the int-based
		/// converters below, these do not check that the value is defined.
		/// </summary>
		private static ReasonCalculationEnum ReasonCalculationConvert(LordaLia.Tariff.TariffProviderContracts.ReasonCalculationEnum reason)
		{
			return (ReasonCalculationEnum)reason;
		}

		private static FormViewEnum FormViewConvert(LordaLia.Tariff.TariffProviderContracts.FormViewEnum view)
		{
			return (FormViewEnum)view;
		}

		private static FormationPlanEnum FormationPlanConvert(LordaLia.Tariff.TariffProviderContracts.FormationPlanEnum plan)
		{
			return (FormationPlanEnum)plan;
		}

		private static TransportationKindEnum TranspotationKindConvert(LordaLia.Tariff.TariffProviderContracts.TransportationKindEnum vid)
		{
			return (TransportationKindEnum)vid;
		}

		private static PostsTypeEnum PostsTypeConvert(LordaLia.Tariff.TariffProviderContracts.PostsTypeEnum kind)
		{
			return (PostsTypeEnum)kind;
		}

		/// <summary>
		/// Returns BASE_NOT_FOUND for any int that has no member in NormDocEnum, instead of
		/// producing an unnamed value. IsByTariffGuide below relies on that fallback.
		/// </summary>
		private static NormDocEnum NormDocConvert(int normDoc)
		{
			return !Enum.IsDefined(typeof(NormDocEnum), normDoc) ?
				NormDocEnum.BASE_NOT_FOUND : (NormDocEnum)normDoc;
		}

		/// <summary>
		/// Same defined-or-default pattern: an unknown unit code becomes NONE. The coefficient
		/// type, math operation and notification category converters that follow fall back to None,
		/// None and Unknown in the same way.
		/// </summary>
		private static MeasureUnitEnum MeasureUnitConverter(int unit)
		{
			return !Enum.IsDefined(typeof(MeasureUnitEnum), unit) ? 
				MeasureUnitEnum.NONE : (MeasureUnitEnum)unit;
		}

		private static CoeffTypeEnum CoeffTypeConverter(int coeffType)
		{
			return !Enum.IsDefined(typeof(CoeffTypeEnum), coeffType) ? 
				CoeffTypeEnum.None : (CoeffTypeEnum)coeffType;
		}

		private static MathOperationEnum MathOperationConverter(int mathOper)
		{
			return !Enum.IsDefined(typeof(MathOperationEnum), mathOper) ? 
				MathOperationEnum.None : (MathOperationEnum)mathOper;
		}

		private static NotificationCategoryEnum NotificationCategoryConverter(int category)
		{
			return !Enum.IsDefined(typeof(NotificationCategoryEnum), category) ? 
				 NotificationCategoryEnum.Unknown : (NotificationCategoryEnum)category;
		}

		/// <summary>
		/// Returns null for a null result. When the provider reports failure, only the flag, the
		/// calculation date, the source consignment id and DateCreated are filled, and every other
		/// field keeps its default, so readers must check IsResultOk first. DateCreated is the
		/// local DateTime.Today, not a time taken from the provider.
		/// </summary>
		internal static ConsCalcResultInner ConvertFromTariffConsCalcResult(ConsCalcResultExt result)
		{
			ConsCalcResultInner consResult = null;
			if (result != null)
			{
				if (result.IsResaltOk == false)
				{
					consResult = new ConsCalcResultInner
					{
						IsResultOk = result.IsResaltOk,
						CalculationOnDate = result.CalculationOnDate,
						DateCreated = DateTime.Today,
						SourceConsId = result.SourceConsId
					};
				}
				else
				{
					// Success branch. The overall tariff is converted with country id 0, while
					// per-country and per-unit costs carry their own country id. The route is
					// rebuilt using CalculationOnDate so that country names resolve for that date.
					consResult = new ConsCalcResultInner
					{
						IsResultOk = result.IsResaltOk,
						CalculationOnDate = result.CalculationOnDate,
						DateCreated = DateTime.Today,
						SourceConsId = result.SourceConsId,
						CargoWeight = result.CargoWeight,
						CountryResults = ConvertFromTariffCountriesResult(result.CountryResults),
						GroupCount = result.GroupCount,
						ReasonCalculation = ReasonCalculationConvert(result.ReasonCalculation),
						Route = ConvertFromTariffRoute(result.CalculationOnDate, result.Route),
						Tariff = ConvertFromTariffCostValue(result.Tariff, 0),
						TravelTime = result.TravelTime,
						CalcCount = result.CalcCount,
						CultureName = result.CultureName,
						MaximumCalcCount = result.MaximumCalcCount
					};
				}
				// Runs after both branches, so notifications are copied for failed results as well
				// as successful ones.
				ConvertFromTariffCalcNotifications(consResult, result.CalcNotifications);
			}
			return consResult;
		}

		/// <summary>
		/// Does nothing when the target is null or the item list is null or empty. Otherwise it
		/// appends to calcResult.CalcNotifications, which must already exist, and maps each
		/// category with the defined-or-Unknown converter.
		/// </summary>
		private static void ConvertFromTariffCalcNotifications(
			ConsCalcResultInner calcResult, 
			List<LordaLia.Tariff.TariffProviderContracts.NotificationItem> items)
		{
			if (calcResult != null && items != null && items.Count > 0)
			{
				items.ForEach(p => calcResult.CalcNotifications.Add(new NotificationItemSharp
				{
					Category = NotificationCategoryConverter(p.Category),
					Description = p.Description,
					MessageCode = p.MessageCode,
					MessageText = p.MessageText
				}));
			}
		}

		/// <summary>
		/// Preserves the provider's country order. A null list throws.
		/// </summary>
		private static List<CountryResultSharp> ConvertFromTariffCountriesResult(List<LordaLia.Tariff.TariffProviderContracts.CountryResult> countries)
		{
			List<CountryResultSharp> result = new List<CountryResultSharp>(countries.Count);
			countries.ForEach(p => result.Add(ConvertFromTariffCountryResult(p)));
			return result;
		}

		/// <summary>
		/// The country's own id becomes the cost country for its tariff, so each CostValueSharp
		/// records which country it belongs to.
		/// </summary>
		private static CountryResultSharp ConvertFromTariffCountryResult(LordaLia.Tariff.TariffProviderContracts.CountryResult countryResult)
		{
			return new CountryResultSharp
			{
				CountryCode = countryResult.CountryId,
				CountryName = countryResult.CountryName,
				Tariff = ConvertFromTariffCostValue(countryResult.Tariff, countryResult.CountryId),
				CountryUnits = ConvertFromTariffCountryUnits(countryResult.CountryUnits)
			};
		}

		private static List<CountryUnitSharp> ConvertFromTariffCountryUnits(List<LordaLia.Tariff.TariffProviderContracts.CountryUnit> results)
		{
			List<CountryUnitSharp> result = new List<CountryUnitSharp>(results.Count);
			results.ForEach(p => result.Add(ConvertFromTariffCountryUnit(p)));
			return result;
		}

		/// <summary>
		/// IsCalculated is false only when NormDoc equals 99 and true for every other value. After
		/// the flat fields and the Comment are copied, the provider's child log tree is converted
		/// underneath this unit, and CountryId is passed down so that every nested cost is tagged
		/// with this country.
		/// </summary>
		private static CountryUnitSharp ConvertFromTariffCountryUnit(LordaLia.Tariff.TariffProviderContracts.CountryUnit result)
		{
			CountryUnitSharp countryUnit = new CountryUnitSharp
			{
				CountryCode = result.CountryId,
				CountryName = result.CountryName,
				ReasonCalculation = ReasonCalculationConvert(result.ReasonCalculation),
				PostsType = PostsTypeConvert(result.PostsType),
				TransportationKind = TranspotationKindConvert(result.TransportationKind),
				StationFromEsr = result.StationFromId,
				StationToEsr = result.StationToId,
				RouteLength = result.RouteLength,
				Tariff = ConvertFromTariffCostValue(result.Tariff, result.CountryId),
				TravelTime = result.TravelTime,
				VatPercentage = result.VatPercentage,
				IsCalculated = result.NormDoc != 99
			};
			FillLogUnitResult(countryUnit, result);
			ConvertFromTariffCountryUnitLog(countryUnit, result.Childs, result.CountryId);
			return countryUnit;
		}

		/// <summary>
		/// Walks the tree depth first: each child is converted, its own children are converted and
		/// attached to it, and only then is it added to parent.Childs. The provider's order is kept
		/// at every level. Each Childs list must be non-null, because foreach over null throws, and
		/// the recursion is as deep as the tree.
		/// </summary>
		private static void ConvertFromTariffCountryUnitLog(
			LogUnitResultSharp parent, 
			List<LordaLia.Tariff.TariffProviderContracts.LogUnitResult> logUnitCalc, 
			int costCountryId)
		{
			foreach (var log in logUnitCalc)
			{
				LogUnitResultSharp logSharp = ConvertFromTariffLogUnitResult(log, costCountryId);
				ConvertFromTariffCountryUnitLog(logSharp, log.Childs, costCountryId);
				parent.Childs.Add(logSharp);
			}
		}

		/// <summary>
		/// Keys are exact runtime types, and ConvertFromTariffLogUnitResult looks them up with
		/// GetType(). A subclass that is not listed does not fall back to its base type's
		/// converter. A plain LogUnitResult maps to ConvertFromTariffUnknownLog, which keeps its
		/// Comment.
		/// </summary>
		private static readonly Dictionary<Type, Func<LordaLia.Tariff.TariffProviderContracts.LogUnitResult, int, LogUnitResultSharp>> logUnitResultDic =
			new Dictionary<Type, Func<LordaLia.Tariff.TariffProviderContracts.LogUnitResult, int, LogUnitResultSharp>>
		{
			{ typeof(LordaLia.Tariff.TariffProviderContracts.TariffResult), ConvertFromTariffResult },
			{ typeof(LordaLia.Tariff.TariffProviderContracts.TariffUnitBasic), ConvertFromTariffUnitBasic },
			{ typeof(LordaLia.Tariff.TariffProviderContracts.TariffUnitResult), ConvertFromTariffUnitResult },
			{ typeof(LordaLia.Tariff.TariffProviderContracts.CoeffUnit), ConvertFromTariffCoeffUnit },
			{ typeof(LordaLia.Tariff.TariffProviderContracts.CoeffValueUnit), ConvertFromTariffCoeffValueUnit },
			{ typeof(LordaLia.Tariff.TariffProviderContracts.LogUnitResult), ConvertFromTariffUnknownLog}
		}; 

		/// <summary>
		/// Has two different fallbacks. An instance of exactly LogUnitResult keeps its own Comment
		/// through the dictionary. Any type missing from the dictionary gets GetUnknownCalcLog,
		/// whose Comment names the type and replaces the provider's comment.
		/// </summary>
		private static LogUnitResultSharp ConvertFromTariffLogUnitResult(
			LordaLia.Tariff.TariffProviderContracts.LogUnitResult logUnit, int costCountryId)
		{
			LogUnitResultSharp result = null;
			Func<LordaLia.Tariff.TariffProviderContracts.LogUnitResult, int, LogUnitResultSharp> conv = null;
			if (logUnitResultDic.TryGetValue(logUnit.GetType(), out conv))
			{
				result = conv(logUnit, costCountryId);
			}
			else
			{
				result = GetUnknownCalcLog(logUnit);
			}
			return result;
		}

		/// <summary>
		/// Reached through the dictionary only for an exact TariffResult, so the cast matches.
		/// Calling it directly with another type would throw InvalidCastException. Both cost values
		/// are tagged with costCountryId.
		/// </summary>
		private static LogUnitResultSharp ConvertFromTariffResult(LordaLia.Tariff.TariffProviderContracts.LogUnitResult logUnit, int costCountryId)
		{
			LordaLia.Tariff.TariffProviderContracts.TariffResult result = 
				(LordaLia.Tariff.TariffProviderContracts.TariffResult)logUnit;
			TariffResultSharp tariffRes = new TariffResultSharp
			{
				Measure = ConvertFromTariffMeasure(result.Measure),
				Tariff = ConvertFromTariffCostValue(result.Tariff, costCountryId),
				TariffUnit = ConvertFromTariffCostValue(result.TariffUnit, costCountryId)
			};
			FillLogUnitResult(tariffRes, logUnit);
			return tariffRes;
		}

		/// <summary>
		/// Formula, Name and the TariffBasic pair are copied as they are, and the measure codes go
		/// through the defined-or-NONE mapping. The Com side later splits TariffBasic into a
		/// currency code and a double value.
		/// </summary>
		private static LogUnitResultSharp ConvertFromTariffUnitBasic(LordaLia.Tariff.TariffProviderContracts.LogUnitResult logUnit, int costCountryId)
		{
			LordaLia.Tariff.TariffProviderContracts.TariffUnitBasic result =
				(LordaLia.Tariff.TariffProviderContracts.TariffUnitBasic)logUnit;
			TariffUnitBasicSharp basic = new TariffUnitBasicSharp
			{
				Formula = result.Formula,
				Measure = ConvertFromTariffMeasure(result.Measure),
				Name = result.Name,
				TariffBasic = result.TariffBasic
			};
			FillLogUnitResult(basic, logUnit);
			return basic;
		}

		/// <summary>
		/// IsByTariffGuide is true only when SchemaName has non-whitespace text and Base4Calculate
		/// maps to a NormDocEnum member other than BASE_NOT_FOUND and TP. For example, a SchemaName
		/// of spaces gives false whatever the base is, and an undefined Base4Calculate becomes
		/// BASE_NOT_FOUND and also gives false.
		/// </summary>
		private static LogUnitResultSharp ConvertFromTariffUnitResult(LordaLia.Tariff.TariffProviderContracts.LogUnitResult logUnit, int costCountryId)
		{
			LordaLia.Tariff.TariffProviderContracts.TariffUnitResult result =
				(LordaLia.Tariff.TariffProviderContracts.TariffUnitResult)logUnit;
			TariffUnitResultSharp unitResult = new TariffUnitResultSharp
			{
				BasicTariff = result.BasicTariff,
				Schema = result.Schema,
				SchemaName = result.SchemaName,
				SubSchema = result.SubSchema,
				Measure = ConvertFromTariffMeasure(result.Measure),
				Tariff = ConvertFromTariffCostValue(result.Tariff, costCountryId),
				TariffUnit = ConvertFromTariffCostValue(result.TariffUnit, costCountryId),
				WagonCargoWeight = result.WagonCargoWeight,
				WagonCount = result.WagonCount,
				ContainerCount = result.ContainerCount,
				WagonWeightCalc = result.WagonWeightCalc,
				IsByTariffGuide = !String.IsNullOrWhiteSpace(result.SchemaName) &&
					NormDocConvert(result.Base4Calculate) != NormDocEnum.BASE_NOT_FOUND &&
					NormDocConvert(result.Base4Calculate) != NormDocEnum.TP
			};
			FillLogUnitResult(unitResult, logUnit);
			return unitResult;
		}

		/// <summary>
		/// The initializer sets the unit-specific fields. FillCoeffBase then writes CodeTariff,
		/// Measure and Name again from the CoeffBase view of the same object and adds Formula, and
		/// FillLogUnitResult adds the Comment. OriginalValue is tagged with the country passed down
		/// from the country unit.
		/// </summary>
		private static LogUnitResultSharp ConvertFromTariffCoeffUnit(LordaLia.Tariff.TariffProviderContracts.LogUnitResult logUnit, int costCountryId)
		{
			LordaLia.Tariff.TariffProviderContracts.CoeffUnit result = (LordaLia.Tariff.TariffProviderContracts.CoeffUnit)logUnit;
			CoeffUnitSharp coeff = new CoeffUnitSharp
			{
				CodeTariff = result.CodeTariff,
				OriginalValue = ConvertFromTariffCostValue(result.OriginalValue, costCountryId),
				Measure = ConvertFromTariffMeasure(result.Measure),
				Name = result.Name
			};
			FillCoeffBase(coeff, result);
			FillLogUnitResult(coeff, logUnit);
			return coeff;
		}

		/// <summary>
		/// Same three-step fill as the coefficient unit. CoeffValue, Round and the SumBefore and
		/// SumAfter pairs are copied unchanged and are split into currency code and double only on
		/// the Com side.
		/// </summary>
		private static LogUnitResultSharp ConvertFromTariffCoeffValueUnit(LordaLia.Tariff.TariffProviderContracts.LogUnitResult logUnit, int costCountryId)
		{
			LordaLia.Tariff.TariffProviderContracts.CoeffValueUnit result =
				(LordaLia.Tariff.TariffProviderContracts.CoeffValueUnit)logUnit;
			CoeffValueUnitSharp coeffValue = new CoeffValueUnitSharp
			{
				CodeTariff = result.CodeTariff,
				CoeffValue = result.CoeffValue,
				Round = result.Round,
				SumAfter = result.SumAfter,
				SumBefore = result.SumBefore,
				Measure = ConvertFromTariffMeasure(result.Measure),
				Name = result.Name
			};
			FillCoeffBase(coeffValue, result);
			FillLogUnitResult(coeffValue, logUnit);
			return coeffValue;
		}

		/// <summary>
		/// Keeps only the Comment of a log unit that has no specialised converter. Its children are
		/// attached afterwards by the recursive caller, not here.
		/// </summary>
		private static LogUnitResultSharp ConvertFromTariffUnknownLog(LordaLia.Tariff.TariffProviderContracts.LogUnitResult logUnit, int costCountryId)
		{
			LogUnitResultSharp unknownLog = new LogUnitResultSharp();
			FillLogUnitResult(unknownLog, logUnit);
			return unknownLog;
		}

		/// <summary>
		/// Both unit codes go through MeasureUnitConverter, so an undefined code becomes NONE,
		/// while the text is passed through. For example, (undefined, valid u, "text") becomes
		/// (NONE, u, "text"). The tuple must be non-null.
		/// </summary>
		private static Tuple<MeasureUnitEnum, MeasureUnitEnum, string> ConvertFromTariffMeasure(Tuple<int, int, string> measure)
		{
			MeasureUnitEnum unitOriginal = MeasureUnitConverter(measure.Item1);
			MeasureUnitEnum unit = MeasureUnitConverter(measure.Item2);
			return new Tuple<MeasureUnitEnum, MeasureUnitEnum, string>(unitOriginal, unit, measure.Item3);
		}

		/// <summary>
		/// An empty provider cost becomes a default CostValueSharp, with no currency or country
		/// attached. Any other cost is built with its currency, the given country id, rounding,
		/// cost, VAT and cost including VAT. cost must be non-null, because IsEmpty is called on
		/// it.
		/// </summary>
		private static CostValueSharp ConvertFromTariffCostValue(LordaLia.Tariff.TariffProviderContracts.CostValue cost, int costCountryId)
		{
			if (cost.IsEmpty() == false)
			{
				return new CostValueSharp(cost.CurrencyId, costCountryId, cost.Round, cost.Cost, cost.Vat, cost.CostVat);
			}
			else
			{
				return new CostValueSharp();
			}
		}

		/// <summary>
		/// Only the Comment is shared across log unit kinds; children are built by
		/// ConvertFromTariffCountryUnitLog, not here.
		/// </summary>
		private static void FillLogUnitResult(LogUnitResultSharp unitResult, LordaLia.Tariff.TariffProviderContracts.LogUnitResult logUnit)
		{
			unitResult.Comment = logUnit.Comment;
		}

		private static void FillCoeffBase(CoeffBaseSharp coeff, LordaLia.Tariff.TariffProviderContracts.CoeffBase log)
		{
			coeff.CodeTariff = log.CodeTariff;
			coeff.Formula = log.Formula;
			coeff.Measure = ConvertFromTariffMeasure(log.Measure);
			coeff.Name = log.Name;
		}

		/// <summary>
		/// Names the unhandled runtime type in the Comment, for example "Unknown
		/// LogUnitResult:&lt;SomeType&gt;", so the tree still shows a node where the provider sent
		/// one.
		/// </summary>
		private static LogUnitResultSharp GetUnknownCalcLog(LordaLia.Tariff.TariffProviderContracts.LogUnitResult logUnit)
		{
			return new LogUnitResultSharp { Comment = string.Format("Unknown LogUnitResult:<{0}>", logUnit.GetType().Name) };
		}

		/// <summary>
		/// Returns null for a null route. Unlike the outbound conversion, it copies the comments,
		/// the custom flag and all three legs without checking IsCalculated; each leg may be null.
		/// onDate is passed down so that country names resolve for the calculation date.
		/// </summary>
		public static RouteConsLight ConvertFromTariffRoute(DateTime onDate, LordaLia.Tariff.TariffProviderContracts.RouteCons route)
		{
			if (route == null)
			{
				return null;
			}
			return new RouteConsLight(ConvertFromTariffRouteHeader(onDate, route.Header))
			{
				IsCustomRoute = route.IsCustomRoute,
				Comments = route.Comments,
				RouteSupply = ConvertFromTariffRoute(onDate, route.RouteSupply),
				RouteTo = ConvertFromTariffRoute(onDate, route.RouteTo),
				RouteBack = ConvertFromTariffRoute(onDate, route.RouteBack)
			};
		}

		/// <summary>
		/// Returns null for a null route. Length, trace and segments are filled only for a
		/// calculated route, and they are appended to the collections the RouteLight constructor
		/// creates, so those collections must exist. The provider's trace and segment lists must be
		/// non-null when the route is calculated.
		/// </summary>
		public static RouteLight ConvertFromTariffRoute(DateTime onDate, LordaLia.Tariff.TariffProviderContracts.Route route)
		{
			if (route == null)
			{
				return null;
			}
			RouteLight result = new RouteLight(ConvertFromTariffRouteHeader(onDate, route.Header));
			if (route.IsCalculated() == true)
			{
				result.RouteLength = route.RouteLength;
				result.RouteTariffLength = route.RouteTariffLength;
				route.RouteTrace.ForEach(p => result.RouteTrace.Add(new RouteTraceLight
				{
					Station = ConvertFromTariffStationExt(onDate, p.Station),
					Distance = p.Distance
				}));
				route.RwAdminsSegments.ForEach(p => result.RwAdminsSegments.Add(ConvertFromTariffRouteSegments(onDate, p)));
			}
			return result;
		}

		/// <summary>
		/// The explicit cast to RouteHeader sends the base fields to the other overload. Without
		/// it, overload resolution would choose this method again and recurse without end. The
		/// supply and back stations are then added, staying null when the provider sent none.
		/// </summary>
		private static RouteHeaderConsLight ConvertFromTariffRouteHeader(DateTime onDate, LordaLia.Tariff.TariffProviderContracts.RouteHeaderCons header)
		{
			return new RouteHeaderConsLight(ConvertFromTariffRouteHeader(onDate, (LordaLia.Tariff.TariffProviderContracts.RouteHeader)header))
			{
				StationFromWagonsSupply = header.StationFromWagonsSupply == null ? null : ConvertFromTariffStationExt(onDate, header.StationFromWagonsSupply),
				StationToBack = header.StationToBack == null ? null : ConvertFromTariffStationExt(onDate, header.StationToBack),
			};
		}

		private static RouteHeaderLight ConvertFromTariffRouteHeader(DateTime onDate, LordaLia.Tariff.TariffProviderContracts.RouteHeader header)
		{
			RouteHeaderConsLight result = new RouteHeaderConsLight
			{
				CountrySource = new KeyValuePair<string, int>(FakeAppModelManager.GetNameCountry(onDate,
					header.CountrySource.Code), header.CountrySource.Code),
				CountryTarget = new KeyValuePair<string, int>(FakeAppModelManager.GetNameCountry(onDate,
					header.CountryTarget.Code), header.CountryTarget.Code),
				StationFrom = ConvertFromTariffStationExt(onDate, header.StationFrom),
				StationTo = ConvertFromTariffStationExt(onDate, header.StationTo),
				TypeFormation = new KeyValuePair<string, int>(header.TypeFormation.ToString(),
					(int)FormationPlanConvert(header.TypeFormation))
			};
			if (header.ViaStations != null)
			{
				header.ViaStations.ForEach(p => result.ViaStations.Add(ConvertFromTariffStationExt(onDate, p)));
			}
			return result;
		}

		/// <summary>
		/// Keeps only the Id and RwAdminId.
		/// </summary>
		private static StationLight ConvertFromTariffStationExt(DateTime onDate, LordaLia.Tariff.TariffProviderContracts.Station station)
		{
			return new StationLight(station.Id, station.RwAdminId);
		}
		
		/// <summary>
		/// Posts type and transportation kind become name-and-number pairs, with the name taken
		/// from the contract enum's ToString(). KeyValuePairs built from Com and Sharp input below
		/// carry empty names instead.
		/// </summary>
		private static RouteSegmentLight ConvertFromTariffRouteSegments(DateTime onDate, LordaLia.Tariff.TariffProviderContracts.RouteSegment segment)
		{
			return new RouteSegmentLight
			{
				FirstStation = ConvertFromTariffStationExt(onDate, segment.FirstStation),
				LastStation = ConvertFromTariffStationExt(onDate, segment.LastStation),
				TariffLength = segment.TariffLength,
				RealLength = segment.RealLength,
				PostsType = new KeyValuePair<string, int>(segment.PostsType.ToString(), (int)segment.PostsType),
				TransportationKind = new KeyValuePair<string, int>(segment.TransportationKind.ToString(),
					(int)segment.TransportationKind)
			};
		}

		#endregion

		#region Преобразование в сетевой класс

		/// <summary>
		/// Reads CalcNotifications, CountryResults, Route and Tariff without null checks, so it
		/// expects a successful result; the failure branch of ConvertFromTariffConsCalcResult
		/// leaves those fields unset. Enums become ints. DateCreated, SourceConsId and CultureName
		/// are not part of the Com result.
		/// </summary>
		internal static ConsCalcResultCom ConvertToConsCalcResultCom(ConsCalcResultInner consRes)
		{
			return new ConsCalcResultCom
			{
				CalcNotification = ConvertToNotificationCom(consRes.CalcNotifications),
				CargoWeight = consRes.CargoWeight,
				CountryResults = ConvertToCountryResultsCom(consRes.CountryResults),
				OnDate = consRes.CalculationOnDate,
				ReasonCalculation = (int)consRes.ReasonCalculation,
				RouteCons = ConvertToRouteConsCom(consRes.Route),
				Tariff = ConvertToCostValueCom(consRes.Tariff),
				TravelTime = consRes.TravelTime,
				CalcCount = consRes.CalcCount,
				MaximumCalcCount = consRes.MaximumCalcCount
			};
		}

		/// <summary>
		/// Builds the Com request without wagons (Wagons is null). The party codes come from
		/// SpecialRate. The locomotive type is obtained through the provider conversion and cast to
		/// int. The coefficient codes follow the same empty-array-when-default rule as the provider
		/// request.
		/// </summary>
		internal static ConsCom ConvertToConsignmentCom(ConsLight cons)
		{
			return new ConsCom
			{
				OnDate = cons.ModelDate,
				RouteHeader = ConvertToRouteHeaderCom(cons.RouteHeader),
				Dispatch = ConvertToDispatchCom(cons.Dispatch,cons.WagonsSet),
				Wagons = null,
				Sender = cons.SpecialRate.Sender.Value,
				Recipient = cons.SpecialRate.Recipient.Value,
				Forwarder = cons.SpecialRate.Forwarder.Value,
				LocomotiveType = (int)ConvertToTariffLocomotive(cons.Locomotive).DeclaredType,
				CoeffCodes = ConvertToTariffCoeffCons(cons.CoeffCons)
			};
		}

		/// <summary>
		/// Returns null for a null route. It copies lengths, trace and segments without checking
		/// IsCalculated, so RouteTrace and RwAdminsSegments must be non-null. The header overload
		/// is chosen by the compile-time type of route.Header.
		/// </summary>
		internal static RouteCom ConvertToRouteCom(RouteLight route)
		{
			RouteCom result = null;
			if (route != null)
			{
				result = new RouteCom
				{
					Header = ConvertToRouteHeaderCom(route.Header),
					RouteLength = route.RouteLength,
					RouteTariffLength = route.RouteTariffLength,
					RouteTrace = ConvertToRouteTraceCom(route.RouteTrace),
					RwAdminsSegments = ConvertToRouteSegmentCom(route.RwAdminsSegments)
				};
			}
			return result;
		}

		/// <summary>
		/// The TypeFormation code passes through the contract enum and back to int, so its number
		/// is unchanged. The back station is omitted when it is null or has Id 0, and the supply
		/// station is not carried. A null via list leaves StationsVia unset; otherwise the array
		/// matches the list's length and order.
		/// </summary>
		private static RouteHeaderCom ConvertToRouteHeaderCom(RouteHeaderConsLight header)
		{
			RouteHeaderCom result = new RouteHeaderCom
			{
				TypeFormation = (int)FormationPlanConvert(header.TypeFormation.Value),
				CountrySourceCode = header.CountrySource.Value,
				CountryTargetCode = header.CountryTarget.Value,
				StationFrom = ConvertToStationCom(header.StationFrom),
				StationTo = ConvertToStationCom(header.StationTo),
				StationToBack = header.StationToBack == null ? null : (header.StationToBack.Id == 0 ? null : ConvertToStationCom(header.StationToBack))
			};
			if (header.ViaStations != null)
			{
				StationCom[] stationsCom = new StationCom[header.ViaStations.Count];
				result.StationsVia = stationsCom;
				for (int i = 0; i < header.ViaStations.Count; i++)
				{
					result.StationsVia[i] = ConvertToStationCom(header.ViaStations[i]);
				}
			}
			return result;
		}

		/// <summary>
		/// Sends only the raw base type, which is not passed through DispatchTypeConvert, so Small
		/// stays Small here, and the speed code. Category and the other parameters are not
		/// included.
		/// </summary>
		private static DispatchCom ConvertToDispatchCom(DispatchLight dispatch, List<WagonLight> wagons)
		{
			return new DispatchCom
			{
				DispatchType = dispatch.DispatchBaseType,
				Speed = dispatch.DispatchParameters.Speed.Value
			};
		}

		/// <summary>
		/// Carries only the station Id as ESR; RwAdminId is not sent.
		/// </summary>
		private static StationCom ConvertToStationCom(StationLight station)
		{
			return new StationCom
			{
				ESR = station.Id
			};
		}

		/// <summary>
		/// Produces an array the same length and order as the list. A null list throws.
		/// </summary>
		private static WagonCom[] ConvertToWagonsCom(List<WagonLight> wagons)
		{
			WagonCom[] result = new WagonCom[wagons.Count];
			for (int i = 0; i < wagons.Count; i++)
			{
				result[i] = ConvertWagonCom(wagons[i]);
			}
			return result;
		}

		/// <summary>
		/// Oversizes are flattened into four-int arrays in the order Bottom, Side, Top, Extra, with
		/// a default OversizeLight when one is missing. The inbound side hands such arrays to
		/// OversizeLight.SetOversize, so the positions must stay in this order. WagonAdditional is
		/// not part of the Com wagon.
		/// </summary>
		private static WagonCom ConvertWagonCom(WagonLight wagon)
		{
			OversizeLight equipOversize = wagon.EquipOversize ?? new OversizeLight();
			OversizeLight wagonOversize = wagon.WagonOversize ?? new OversizeLight();
			WagonCom wagonComm = new WagonCom
			{
				Axis = wagon.Axis,
				Containers = ConvertToContainersCom(wagon.Containers),
				EquipmentWeight = wagon.EquipmentWeight,
				EscortCount = wagon.EscortCount,
				EquipOversize = new int[]{equipOversize.Bottom,
				                          equipOversize.Side,
				                          equipOversize.Top,
				                          equipOversize.Extra},
				WagonOversize = new int[]{wagonOversize.Bottom,
				                          wagonOversize.Side,
				                          wagonOversize.Top,
				                          wagonOversize.Extra},
				PurposeWagonUsing = wagon.PurposeWagonUsing.Value,
				RealFreightCapacity = wagon.RealFreightCapacity,
				Substitution = (int)RsReplacesConvert(wagon.Substitution.Value),
			};
			FillTariffBoxBaseCom(wagonComm, wagon);
			return wagonComm;
		}

		private static ContainerCom[] ConvertToContainersCom(List<ContainerLight> containers)
		{
			ContainerCom[] result = new ContainerCom[containers.Count];
			for (int i = 0; i < containers.Count; i++)
			{
				result[i] = ConvertToContainerCom(containers[i]);
			}
			return result;
		}

		private static ContainerCom ConvertToContainerCom(ContainerLight container)
		{
			ContainerCom containerCom = new ContainerCom();
			FillTariffBoxBaseCom(containerCom, container);
			return containerCom;
		}

		/// <summary>
		/// Com counterpart of FillTariffBoxBase. Ownership is sent as an int code and RwAdminId as
		/// its Value; Owner is not carried. Cargoes and RsType must be non-null.
		/// </summary>
		private static void FillTariffBoxBaseCom(BoxBaseCom boxBase, BoxBaseLight boxBaseLight)
		{
			boxBase.Cargoes = ConvertToCargoesCom(boxBaseLight.Cargoes);
			boxBase.Number = boxBaseLight.Number;
			boxBase.Ownership = (int)OwnershipTypeConvert(boxBaseLight.Ownership.Value);
			boxBase.RealFreightCapacity = boxBaseLight.RealFreightCapacity;
			boxBase.RwAdminId = boxBaseLight.RwAdminId.Value;
			boxBase.RsType = new RsTypeCom
			{
				RollingStockId = boxBaseLight.RsType.RollingStockId
			};
		}

		private static CargoCom[] ConvertToCargoesCom(List<CargoLight> cargoes)
		{
			CargoCom[] result = new CargoCom[cargoes.Count];
			for (int i = 0; i < cargoes.Count; i++)
			{
				result[i] = ConvertToCargoCom(cargoes[i]);
			}
			return result;
		}

		/// <summary>
		/// Returns null for a null cargo. Weight comes from RealWeight and EtsngRwAdminId sends
		/// only its code; WeightMin has no Com field here.
		/// </summary>
		private static CargoCom ConvertToCargoCom(CargoLight cargo)
		{
			CargoCom result = null;
			if (cargo != null)
			{
				OversizeLight oversize = cargo.Oversize ?? new OversizeLight();
				result = new CargoCom
				{
					CargoBulk = cargo.CargoBulk,
					CargoPerishable = cargo.CargoPerishable,
					CargoPrecooling = cargo.CargoPreсooling,
					DangerClass = cargo.DangerClass,
					DangerSubClass = cargo.DangerSubClass,
					EtsngCode = cargo.EtsngCode,
					EtsngRwAdminId = cargo.EtsngRwAdminId.Value,
					GngCode = cargo.GngCode,
					Oversize = new int[]{ oversize.Bottom, oversize.Side, oversize.Top, oversize.Extra },
					Weight = cargo.RealWeight
				};
			}
			return result;
		}

		/// <summary>
		/// One Com item per notification in order, with the category sent as an int. A null list
		/// throws.
		/// </summary>
		private static CalcNotificationItemCom[] ConvertToNotificationCom(List<NotificationItemSharp> notif)
		{
			CalcNotificationItemCom[] result = new CalcNotificationItemCom[notif.Count];
			for (int i = 0; i < notif.Count; ++i)
			{
				result[i] = ConvertToNotificationItemCom(notif[i]);
			}
			return result;
		}

		private static CalcNotificationItemCom ConvertToNotificationItemCom(NotificationItemSharp notif)
		{
			return new CalcNotificationItemCom
			{
				Category = (int)notif.Category,
				Description = notif.Description,
				MessageCode = notif.MessageCode,
				MessageText = notif.MessageText
			};
		}

		private static CountryResultCom[] ConvertToCountryResultsCom(List<CountryResultSharp> countryRes)
		{
			CountryResultCom[] result = new CountryResultCom[countryRes.Count];
			for (int i = 0; i < countryRes.Count; ++i)
			{
				result[i] = ConvertToCountryResultCom(countryRes[i]);
			}
			return result;
		}

		/// <summary>
		/// Country units and the country tariff are converted with the helpers below. The
		/// CostValueSharp country code is dropped by ConvertToCostValueCom.
		/// </summary>
		private static CountryResultCom ConvertToCountryResultCom(CountryResultSharp countryRes)
		{
			return new CountryResultCom
			{
				CountryCode = countryRes.CountryCode,
				CountryName = countryRes.CountryName,
				CountryUnits = ConvertToCountryUnitsCom(countryRes.CountryUnits),
				Tariff = ConvertToCostValueCom(countryRes.Tariff)
			};
		}

		private static CountryUnitCom[] ConvertToCountryUnitsCom(List<CountryUnitSharp> countryUnits)
		{
			CountryUnitCom[] result = new CountryUnitCom[countryUnits.Count];
			for (int i = 0; i < countryUnits.Count; ++i)
			{
				result[i] = ConvertToCountryUnitCom(countryUnits[i]);
			}
			return result;
		}

		/// <summary>
		/// Child log units are regrouped by kind through ConvertToLogUnitChilds. The enum fields go
		/// out as ints, and StationFromEsr and StationToEsr are copied as they are.
		/// </summary>
		private static CountryUnitCom ConvertToCountryUnitCom(CountryUnitSharp countryRes)
		{
			return new CountryUnitCom
			{
				Childs = ConvertToLogUnitChilds(countryRes.Childs),
				Comment = countryRes.Comment,
				CountryCode = countryRes.CountryCode,
				CountryName = countryRes.CountryName,
				PostType = (int)countryRes.PostsType,
				ReasonCalculation = (int)countryRes.ReasonCalculation,
				RouteLength = countryRes.RouteLength,
				StationFromEsr = countryRes.StationFromEsr,
				StationToEsr = countryRes.StationToEsr,
				Tariff = ConvertToCostValueCom(countryRes.Tariff),
				TransportationKind = (int)countryRes.TransportationKind,
				TravelTime = countryRes.TravelTime,
				VatPercentage = countryRes.VatPercentage,
				IsCalculated = countryRes.IsCalculated
			};
		}

		/// <summary>
		/// Splits a mixed child list into six arrays, one per concrete kind. Order is kept within
		/// each kind, but the order across kinds is lost. Nodes of any other type, including plain
		/// LogUnitResultSharp, match no branch and are left out. An empty list yields six empty
		/// arrays, never null. Each kind's converter calls back here for its own Childs, so the
		/// whole tree is carried. childs must be non-null.
		/// </summary>
		private static LogUnitChildsCom ConvertToLogUnitChilds(List<LogUnitResultSharp> childs)
		{
			LogUnitChildsCom result = new LogUnitChildsCom();
			List<CountryUnitCom> countryUnitList = new List<CountryUnitCom>();
			List<TariffResultCom> tariffResList = new List<TariffResultCom>();
			List<TariffUnitBasicCom> tariffUnitBasicList = new List<TariffUnitBasicCom>();
			List<TariffUnitResultCom> tariffUnitResultList = new List<TariffUnitResultCom>();
			List<CoeffValueUnitCom> coeffValueUnitList = new List<CoeffValueUnitCom>();
			List<CoeffUnitCom> coeffUnitList = new List<CoeffUnitCom>();
			for(int i = 0; i < childs.Count; ++i)
			{
				// The exact GetType() comparison means a subclass of one of these types falls
				// through every branch.
				if (childs[i].GetType() == typeof(CountryUnitSharp))
				{
					countryUnitList.Add(ConvertToCountryUnitCom((CountryUnitSharp)childs[i]));
				}
				else if (childs[i].GetType() == typeof(TariffResultSharp))
				{
					tariffResList.Add(ConvertToTariffResultCom((TariffResultSharp)childs[i]));
				}
				else if (childs[i].GetType() == typeof(TariffUnitBasicSharp))
				{
					tariffUnitBasicList.Add(ConvertToTariffUnitBasicCom((TariffUnitBasicSharp)childs[i]));
				}
				else if (childs[i].GetType() == typeof(TariffUnitResultSharp))
				{
					tariffUnitResultList.Add(ConvertToTariffUnitCom((TariffUnitResultSharp)childs[i]));
				}
				else if (childs[i].GetType() == typeof(CoeffValueUnitSharp))
				{
					coeffValueUnitList.Add(ConvertToCoeffValueUnitCom((CoeffValueUnitSharp)childs[i]));
				}
				else if (childs[i].GetType() == typeof(CoeffUnitSharp))
				{
					coeffUnitList.Add(ConvertToCoeffUnitCom((CoeffUnitSharp)childs[i]));
				}
			}
			result.CoeffUnitChilds = coeffUnitList.ToArray();
			result.CoeffValueUnitChilds = coeffValueUnitList.ToArray();
			result.CountryChilds = countryUnitList.ToArray();
			result.TariffBasicChilds = tariffUnitBasicList.ToArray();
			result.TariffResultChilds = tariffResList.ToArray();
			result.TariffUnitChilds = tariffUnitResultList.ToArray();
			return result;
		}

		/// <summary>
		/// The measure tuple is split into Measure1, Measure2 and MeasureText, and both costs go
		/// through ConvertToCostValueCom.
		/// </summary>
		private static TariffResultCom ConvertToTariffResultCom(TariffResultSharp tarifRes)
		{
			return new TariffResultCom
			{
				Childs = ConvertToLogUnitChilds(tarifRes.Childs),
				Comment = tarifRes.Comment,
				Measure1 = (int)tarifRes.Measure.Item1,
				Measure2 = (int)tarifRes.Measure.Item2,
				MeasureText = tarifRes.Measure.Item3,
				Tariff = ConvertToCostValueCom(tarifRes.Tariff),
				TariffUnit = ConvertToCostValueCom(tarifRes.TariffUnit)
			};
		}

		/// <summary>
		/// TariffBasic is a pair whose Item1 becomes the currency code and whose Item2 is converted
		/// with an explicit double cast.
		/// </summary>
		private static TariffUnitBasicCom ConvertToTariffUnitBasicCom(TariffUnitBasicSharp tarifUnitBasic)
		{
			return new TariffUnitBasicCom
			{
				Childs = ConvertToLogUnitChilds(tarifUnitBasic.Childs),
				Comment = tarifUnitBasic.Comment,
				Measure1 = (int)tarifUnitBasic.Measure.Item1,
				Measure2 = (int)tarifUnitBasic.Measure.Item2,
				MeasureText = tarifUnitBasic.Measure.Item3,
				Formula = tarifUnitBasic.Formula,
				Name = tarifUnitBasic.Name,
				TariffBasicCurrencyCode = tarifUnitBasic.TariffBasic.Item1,
				TariffBasicValue = (double)tarifUnitBasic.TariffBasic.Item2
			};
		}

		/// <summary>
		/// BasicTariff is split like TariffBasic, SchemaName is written to SchemName, and
		/// IsByTariffGuide keeps the value computed on the way in.
		/// </summary>
		private static TariffUnitResultCom ConvertToTariffUnitCom(TariffUnitResultSharp tarifUnit)
		{
			return new TariffUnitResultCom
			{
				Childs = ConvertToLogUnitChilds(tarifUnit.Childs),
				Comment = tarifUnit.Comment,
				BasicTariffCurrencyCode = tarifUnit.BasicTariff.Item1,
				BasicTariffValue = (double)tarifUnit.BasicTariff.Item2,
				ContainerCount = tarifUnit.ContainerCount,
				Measure1 = (int)tarifUnit.Measure.Item1,
				Measure2 = (int)tarifUnit.Measure.Item2,
				MeasureText = tarifUnit.Measure.Item3,
				Schema = tarifUnit.Schema,
				SchemName = tarifUnit.SchemaName,
				SubSchema = tarifUnit.SubSchema,
				Tariff = ConvertToCostValueCom(tarifUnit.Tariff),
				TariffUnit = ConvertToCostValueCom(tarifUnit.TariffUnit),
				WagonCalcWeight = tarifUnit.WagonWeightCalc,
				WagonCargoWeight = tarifUnit.WagonCargoWeight,
				WagonCount = tarifUnit.WagonCount,
				IsByTariffGuide = tarifUnit.IsByTariffGuide
			};
		}
		
		/// <summary>
		/// SumAfter and SumBefore are pairs, each split into a currency code and a double.
		/// CoeffValue is also cast to double.
		/// </summary>
		private static CoeffValueUnitCom ConvertToCoeffValueUnitCom(CoeffValueUnitSharp coeffValueUnit)
		{
			return new CoeffValueUnitCom
			{
				Childs = ConvertToLogUnitChilds(coeffValueUnit.Childs),
				Comment = coeffValueUnit.Comment,
				Measure1 = (int)coeffValueUnit.Measure.Item1,
				Measure2 = (int)coeffValueUnit.Measure.Item2,
				MeasureText = coeffValueUnit.Measure.Item3,
				Formula = coeffValueUnit.Formula,
				Name = coeffValueUnit.Name,
				CodeTariff = coeffValueUnit.CodeTariff,
				CoeffValue = (double)coeffValueUnit.CoeffValue,
				Round = coeffValueUnit.Round,
				SumAfterCurrencyCode = coeffValueUnit.SumAfter.Item1,
				SumAfterValue = (double)coeffValueUnit.SumAfter.Item2,
				SumBeforeCurrencyCode = coeffValueUnit.SumBefore.Item1,
				SumBeforeValue = (double)coeffValueUnit.SumBefore.Item2
			};
		}

		/// <summary>
		/// OriginalValue is converted as a cost, and the Formula, Name and CodeTariff filled by
		/// FillCoeffBase are passed on.
		/// </summary>
		private static CoeffUnitCom ConvertToCoeffUnitCom(CoeffUnitSharp coeffValueUnit)
		{
			return new CoeffUnitCom
			{
				Childs = ConvertToLogUnitChilds(coeffValueUnit.Childs),
				Comment = coeffValueUnit.Comment,
				Measure1 = (int)coeffValueUnit.Measure.Item1,
				Measure2 = (int)coeffValueUnit.Measure.Item2,
				MeasureText = coeffValueUnit.Measure.Item3,
				Formula = coeffValueUnit.Formula,
				Name = coeffValueUnit.Name,
				CodeTariff = coeffValueUnit.CodeTariff,
				OriginalValue = ConvertToCostValueCom(coeffValueUnit.OriginalValue)
			};
		}

		/// <summary>
		/// Cost, VAT and cost with VAT are cast to double. The country id stored in CostValueSharp
		/// is not sent. cost must be non-null.
		/// </summary>
		private static CostValueCom ConvertToCostValueCom(CostValueSharp cost)
		{
			return new CostValueCom
			{
				Cost = (double)cost.Cost,
				CostVat = (double)cost.CostVat,
				CurrencyCode = cost.CurrencyCode,
				Round = cost.Round,
				Vat = (double)cost.Vat
			};
		}

		/// <summary>
		/// Sends the header and the to and back legs only; the supply leg, comments and custom flag
		/// are not carried. route must be non-null, but either leg may be null.
		/// </summary>
		private static RouteConsCom ConvertToRouteConsCom(RouteConsLight route)
		{
			return new RouteConsCom
			{
				Header = ConvertToRouteHeaderCom(route.Header),
				RouteBack = ConvertToRouteCom(route.RouteBack),
				RouteTo = ConvertToRouteCom(route.RouteTo)
			};
		}

		/// <summary>
		/// Unlike the header converter above, it passes StationToBack to ConvertToStationCom
		/// without a check and runs Select on ViaStations, so both must be non-null. TypeFormation
		/// is sent as the raw Value.
		/// </summary>
		private static RouteHeaderCom ConvertToRouteHeaderConsCom(RouteHeaderConsLight header)
		{
			return new RouteHeaderCom
			{
				CountrySourceCode = header.CountrySource.Value,
				CountryTargetCode = header.CountryTarget.Value,
				StationFrom = ConvertToStationCom(header.StationFrom),
				StationTo = ConvertToStationCom(header.StationTo),
				StationToBack = ConvertToStationCom(header.StationToBack),
				StationsVia = header.ViaStations.Select(x => ConvertToStationCom(x)).ToArray(),
				TypeFormation = header.TypeFormation.Value
			};
		}

		/// <summary>
		/// Plain headers have no back station, so StationToBack is set to null explicitly.
		/// ViaStations must be non-null here.
		/// </summary>
		private static RouteHeaderCom ConvertToRouteHeaderCom(RouteHeaderLight header)
		{
			return new RouteHeaderCom
			{
				CountrySourceCode = header.CountrySource.Value,
				CountryTargetCode = header.CountryTarget.Value,
				StationFrom = ConvertToStationCom(header.StationFrom),
				StationTo = ConvertToStationCom(header.StationTo),
				StationsVia = header.ViaStations.Select(x => ConvertToStationCom(x)).ToArray(),
				TypeFormation = header.TypeFormation.Value,
				StationToBack = null,
			};
		}

		/// <summary>
		/// Each trace point becomes a Com record holding the distance, the station Id as ESR and
		/// the station's RwAdminId, in the original order.
		/// </summary>
		private static RouteTraceCom[] ConvertToRouteTraceCom(List<RouteTraceLight> trace)
		{
			return trace.Select(x => new RouteTraceCom {Distance=x.Distance,ESR=x.Station.Id,RwAdminId=x.Station.RwAdminId}).ToArray();
		}

		/// <summary>
		/// Copies both end stations as ESR and administration pairs, plus lengths and the int codes
		/// of posts type and transportation kind.
		/// </summary>
		private static RouteSegmentCom[] ConvertToRouteSegmentCom(List<RouteSegmentLight> trace)
		{
			return trace.Select(x=> new RouteSegmentCom
			{
				FirstStationEsr=x.FirstStation.Id, LastStationEsr=x.LastStation.Id, PostType=x.PostsType.Value,RealLength=x.RealLength, TariffLength=x.TariffLength, 
				TransportationKind=x.TransportationKind.Value, FirstStationRwAdminId=x.FirstStation.RwAdminId, LastStationRwAdminId = x.LastStation.RwAdminId
			}).ToArray();
		}

		#endregion

		#region Преобразование из сетевого класса

		/// <summary>
		/// The dispatch is built first because its WagonUsing.Purpose is the fallback for any wagon
		/// whose purpose is -1. Every KeyValuePair gets an empty name and only its code.
		/// DateCreated is the local DateTime.Now, the cargo estimation is a new empty object, and
		/// cons.Wagons is iterated, so it must be a non-null array.
		/// </summary>
		internal static ConsLight ConvertToConsLight(ConsCom cons)
		{
			DispatchLight dispatch = ConvertToDispatchLight(cons.Dispatch);
			ConsLight light = new ConsLight
			{
				CargoEstimation = new ConsCargoEstimationLight(),
				CoeffCons = ConvertToConsCoeffLight(cons.CoeffCodes),
				DateCreated = DateTime.Now,
				Dispatch = dispatch,
				Locomotive = ConvertToConsLocomotiveLight(cons.LocomotiveType),
				ModelDate = cons.OnDate,
				RouteHeader = ConvertToRouteHeaderConsLight(cons.RouteHeader),
				SpecialRate = ConvertToConsSpecialRateLight(cons),
				WagonsSet = ConvertToWagonsLight(cons.Wagons,(int)dispatch.WagonUsing.Purpose),
			};
			return light;
		}

		/// <summary>
		/// Country and formation names are left empty and only codes are kept. StationsVia must be
		/// non-null, and stations are rebuilt from ESR alone.
		/// </summary>
		internal static RouteHeaderLight ConvertToRouteHeaderLight(InputRouteHeaderCom header)
		{
			return new RouteHeaderLight
			{
				CountrySource = new KeyValuePair<string, int>("", header.CountrySourceCode),
				CountryTarget = new KeyValuePair<string, int>("", header.CountryTargetCode),
				StationFrom = ConvertToStationExtLight(header.StationFrom),
				StationTo = ConvertToStationExtLight(header.StationTo),
				TypeFormation = new KeyValuePair<string, int>("", header.TypeFormation),
				ViaStations = header.StationsVia.Select(x => ConvertToStationExtLight(x)).ToList(),
			};
		}

		/// <summary>
		/// IsByDefault is true exactly when the array is empty. For example, an empty array gives
		/// no codes with IsByDefault true, while [5] gives one code 5 with IsByDefault false,
		/// matching ConvertToTariffCoeffCons on the way back out.
		/// </summary>
		private static ConsCoeffLight ConvertToConsCoeffLight(uint[] codes)
		{
			return new ConsCoeffLight
			{
				Codes = codes.Select(x => new KeyValuePair<string, int>("", (int)x)).ToList(),
				IsByDefault=codes.Length == 0
			};
		}

		/// <summary>
		/// Only the speed is taken from the Com dispatch; the other parameters keep the defaults of
		/// the dispatch type's own instance. The Com type code must match a prototype, because the
		/// lookup yields null otherwise and the next line dereferences it.
		/// </summary>
		private static DispatchLight ConvertToDispatchLight(DispatchCom disp)
		{
			DispatchLight light = GetDispatchByComType(disp.DispatchType);
			light.DispatchParameters.Speed = new KeyValuePair<string, int>("", disp.Speed);
			return light;
		}

		/// <summary>
		/// Takes the first prototype in DispatchLight._DispatchTypes whose DispatchTypeId equals
		/// type as an int. It creates a new instance of that prototype's runtime type through its
		/// parameterless constructor, so the shared prototype itself is never handed out or
		/// changed. No match returns null.
		/// </summary>
		private static DispatchLight GetDispatchByComType(int type)
		{
			DispatchLight proto = DispatchLight._DispatchTypes.FirstOrDefault(x => (int)x.DispatchTypeId == type);
			return proto == null ? null : (DispatchLight)Activator.CreateInstance(proto.GetType());
		}

		private static ConsLocomotiveLight ConvertToConsLocomotiveLight(int type)
		{
			return new ConsLocomotiveLight
			{
				DeclaredType = new KeyValuePair<string, int>("", type)
			};
		}

		/// <summary>
		/// The back station is kept only when it is non-null with a non-zero ESR, and the supply
		/// station is not set. StationsVia must be non-null. Segment tariff-length settings are
		/// converted, and a null settings array gives an empty list.
		/// </summary>
		private static RouteHeaderConsLight ConvertToRouteHeaderConsLight(RouteHeaderCom header)
		{
			return new RouteHeaderConsLight
			{
				CountrySource = new KeyValuePair<string, int>("", header.CountrySourceCode),
				CountryTarget = new KeyValuePair<string, int>("", header.CountryTargetCode),
				StationFrom = ConvertToStationExtLight(header.StationFrom),
				StationTo = ConvertToStationExtLight(header.StationTo),
				StationToBack = header.StationToBack != null && header.StationToBack.ESR != 0?ConvertToStationExtLight(header.StationToBack):null,
				TypeFormation = new KeyValuePair<string, int>("", header.TypeFormation),
				ViaStations = header.StationsVia.Select(x => ConvertToStationExtLight(x)).ToList(),
				SegmentsTariffLenght = ConvertToTariffSementsSettingsLight(header.TariffSegmentSettings)
			};
		}

		/// <summary>
		/// Uses the one-argument StationLight constructor, so no railway administration is supplied
		/// from Com input.
		/// </summary>
		private static StationLight ConvertToStationExtLight(StationCom station)
		{
			return new StationLight(station.ESR);
		}

		private static List<WagonLight> ConvertToWagonsLight(WagonCom[] wagons, int dispathcWagonUsingPurpose)
		{
			List<WagonLight> result = new List<WagonLight>(wagons.Length);
			foreach (WagonCom wagon in wagons)
			{
				result.Add(ConvertToWagonLight(wagon, dispathcWagonUsingPurpose));
			}
			return result;
		}

		/// <summary>
		/// A PurposeWagonUsing of -1 means the dispatch's purpose is used. For example, a wagon
		/// with -1 under a dispatch with purpose 3 gets 3, while a wagon with 2 keeps 2. Oversize
		/// arrays go through SetOversize, and WagonAdditional is not set from Com input.
		/// </summary>
		private static WagonLight ConvertToWagonLight(WagonCom wagon, int dispathcWagonUsingPurpose)
		{
			return new WagonLight
			{
				Axis = wagon.Axis,
				Cargoes = ConvertToCargosLight(wagon.Cargoes),
				Containers = ConvertToContainersLight(wagon.Containers),
				EquipmentWeight = wagon.EquipmentWeight,
				EquipOversize = ConvertOversize(wagon.EquipOversize),
				EscortCount = wagon.EscortCount,
				Number = wagon.Number,
				Ownership = new KeyValuePair<string, int>("", wagon.Ownership),
				PurposeWagonUsing = new KeyValuePair<string, int>("", wagon.PurposeWagonUsing == -1 ? dispathcWagonUsingPurpose : wagon.PurposeWagonUsing),
				RealFreightCapacity = wagon.RealFreightCapacity,
				RwAdminId = new KeyValuePair<string, int>("", wagon.RwAdminId),
				RsType = ConvertToRsTypeLight(wagon.RsType),
				Substitution = new KeyValuePair<string, int>("", wagon.Substitution),
				WagonOversize = ConvertOversize(wagon.WagonOversize)
			};
		}

		private static List<CargoLight> ConvertToCargosLight(CargoCom[] cargos)
		{
			List<CargoLight> result = new List<CargoLight>(cargos.Length);
			foreach (CargoCom cargo in cargos)
			{
				result.Add(ConvertToCargoLight(cargo));
			}
			return result;
		}

		private static CargoLight ConvertToCargoLight(CargoCom cargo)
		{
			return new CargoLight
			{
				CargoBulk = cargo.CargoBulk,
				CargoPerishable = cargo.CargoPerishable,
				CargoPreсooling = cargo.CargoPrecooling,
				DangerClass = cargo.DangerClass,
				DangerSubClass = cargo.DangerSubClass,
				EtsngCode = cargo.EtsngCode,
				EtsngRwAdminId = new KeyValuePair<string, int>("", cargo.EtsngRwAdminId),
				GngCode = cargo.GngCode,
				Oversize = ConvertOversize(cargo.Oversize),
				RealWeight = cargo.Weight
			};
		}

		/// <summary>
		/// Starts from a new OversizeLight and lets SetOversize read the array, which the outbound
		/// Com conversion lays out as Bottom, Side, Top, Extra.
		/// </summary>
		private static OversizeLight ConvertOversize(int[] oversize)
		{
			OversizeLight size = new OversizeLight();
			size.SetOversize(oversize);
			return size;
		}

		private static List<ContainerLight> ConvertToContainersLight(ContainerCom[] cargos)
		{
			List<ContainerLight> result = new List<ContainerLight>(cargos.Length);
			foreach (ContainerCom cargo in cargos)
			{
				result.Add(ConvertToContainerLight(cargo));
			}
			return result;
		}

		private static ContainerLight ConvertToContainerLight(ContainerCom container)
		{
			return new ContainerLight
			{
				Cargoes = ConvertToCargosLight(container.Cargoes),
				Number = container.Number,
				Ownership = new KeyValuePair<string, int>("", container.Ownership),
				RealFreightCapacity = container.RealFreightCapacity,
				RwAdminId = new KeyValuePair<string, int>("", container.RwAdminId),
				RsType = ConvertToRsTypeLight(container.RsType)
			};
		}

		private static RsTypeLight ConvertToRsTypeLight(RsTypeCom rsType)
		{
			return new RsTypeLight
			{
				RollingStockId = rsType.RollingStockId
			};
		}

		/// <summary>
		/// Only the three party codes come from Com input; both user coefficients are set to 0.
		/// </summary>
		private static ConsSpecialRateLight ConvertToConsSpecialRateLight(ConsCom cons)
		{
			return new ConsSpecialRateLight
			{
				Forwarder = new KeyValuePair<string, int>("", cons.Forwarder),
				Sender = new KeyValuePair<string, int>("", cons.Sender),
				Recipient = new KeyValuePair<string, int>("", cons.Recipient),
				UserCoeffEmptyWagonMileage = 0,
				UserRatePaymentUseWagon = 0
			};
		}

		/// <summary>
		/// A null array gives an empty list rather than null. The int codes are cast to the
		/// calculation-side PostsTypeEnum and TransportationKindEnum without a range check.
		/// </summary>
		private static List<TariffSegmentSettingsLight> ConvertToTariffSementsSettingsLight(TariffSegmentSettingsCom[] tariff)
		{
			List<TariffSegmentSettingsLight> result = new List<TariffSegmentSettingsLight>();
			if (tariff != null)
			{
				foreach (var item in tariff)
				{
					result.Add(new TariffSegmentSettingsLight
					{
						PostType = (PostsTypeEnum)item.PostType,
						RwAdminId = item.RwAdminId,
						TariffLenght = item.TariffLenght,
						TransportationKind = (TransportationKindEnum)item.TransportationKind
					});
				}
			}
			return result;
		}
		#endregion

		#region Конвертация классов представлений кодов тарифного руководства

		/// <summary>
		/// Same length and order as the input, carrying code and name only. A null array throws.
		/// </summary>
		internal static CodeTariffCom[] ConvertToCodeTariffCom(LordaLia.Tariff.TariffProviderContracts.CodeTariff[] codeTariff)
		{
			CodeTariffCom[] result = new CodeTariffCom[codeTariff.Length];
			for (int i = 0; i < codeTariff.Length; i++)
			{
				result[i] = new CodeTariffCom
				{
					Code = codeTariff[i].Code,
					Name = codeTariff[i].Name
				};
			}
			return result;
		}

		internal static CodeTariffSharp[] ConvertToCodeTariff(LordaLia.Tariff.TariffProviderContracts.CodeTariff[] codeTariff)
		{
			CodeTariffSharp[] result = new CodeTariffSharp[codeTariff.Length];
			for (int i = 0; i < codeTariff.Length; i++)
			{
				result[i] = new CodeTariffSharp
				{
					Code = codeTariff[i].Code,
					Name = codeTariff[i].Name
				};
			}
			return result;
		}
		#endregion

		#region Преобразование из общего класса

		/// <summary>
		/// Builds a plain header from Sharp data with empty names. TypeFormation is converted from
		/// enum to int, StationsVia must be non-null, and stations keep both ESR and RwAdminId.
		/// </summary>
		internal static RouteHeaderLight ConvertToRouteHeaderLight(RouteHeaderSharp header)
		{
			return new RouteHeaderLight
			{
				CountrySource = new KeyValuePair<string, int>("", header.CountrySource.Code),
				CountryTarget = new KeyValuePair<string, int>("", header.CountryTarget.Code),
				StationFrom = ConvertToStationExtLight(header.StationFrom),
				StationTo = ConvertToStationExtLight(header.StationTo),
				TypeFormation = new KeyValuePair<string, int>("", (int)header.TypeFormation),
				ViaStations = header.StationsVia.Select(x => ConvertToStationExtLight(x)).ToList(),
				SegmentsTariffLenght = ConvertToTariffSementsSettingsLight(header.TariffSegmentSettings)
			};
		}

		/// <summary>
		/// Sharp counterpart of the Com consignment conversion. It differs in that the special rate
		/// carries the user coefficients and the locomotive comes as an enum. The same
		/// dispatch-first ordering supplies the purpose fallback for wagons.
		/// </summary>
		internal static ConsLight ConvertToConsLight(ConsSharp cons)
		{
			DispatchLight dispatch = ConvertToDispatchLight(cons.Dispatch);
			ConsLight light = new ConsLight
			{
				CargoEstimation = new ConsCargoEstimationLight(),
				CoeffCons = ConvertToConsCoeffLight(cons.CoeffCodes),
				DateCreated = DateTime.Now,
				Dispatch = dispatch,
				Locomotive = ConvertToConsLocomotiveLight(cons.Locomotive),
				ModelDate = cons.OnDate,
				RouteHeader = ConvertToRouteHeaderConsLight(cons.RouteHeader),
				SpecialRate = ConvertToConsSpecialRateLight(cons),
				WagonsSet = ConvertToWagonsLight(cons.Wagons, (int)dispatch.WagonUsing.Purpose)
			};
			return light;
		}

		/// <summary>
		/// Copies the speed and the consignor-route and container-set flags into a fresh dispatch
		/// instance. The type must match a prototype for the same reason as in the Com version.
		/// </summary>
		private static DispatchLight ConvertToDispatchLight(DispatchSharp disp)
		{
			DispatchLight light = GetDispatchByType((int)disp.DispatchTypeId);
			light.DispatchParameters.Speed = new KeyValuePair<string, int>("", (int)disp.DispatchParameters.Speed);
			light.DispatchParameters.IsConsignorsRoute = disp.DispatchParameters.IsConsignorsRoute;
			light.DispatchParameters.IsContSetWagon = disp.DispatchParameters.IsContSetWagon;
			return light;
		}

		/// <summary>
		/// Same prototype lookup and fresh-instance creation as GetDispatchByComType, returning
		/// null when no prototype matches.
		/// </summary>
		private static DispatchLight GetDispatchByType(int type)
		{
			DispatchLight proto = DispatchLight._DispatchTypes.FirstOrDefault(x => (int)x.DispatchTypeId == type);
			return proto == null ? null : (DispatchLight)Activator.CreateInstance(proto.GetType());
		}

		private static ConsLocomotiveLight ConvertToConsLocomotiveLight(ConsLocomotiveSharp consLoco)
		{
			return new ConsLocomotiveLight
			{
				DeclaredType = new KeyValuePair<string, int>("", (int)consLoco.DeclaredType)
			};
		}

		/// <summary>
		/// The back station follows the same non-null, non-zero-ESR rule as the Com header; enums
		/// become int codes and stations keep RwAdminId.
		/// </summary>
		private static RouteHeaderConsLight ConvertToRouteHeaderConsLight(RouteHeaderConsSharp header)
		{
			return new RouteHeaderConsLight
			{
				CountrySource = new KeyValuePair<string, int>("", header.CountrySource.Code),
				CountryTarget = new KeyValuePair<string, int>("", header.CountryTarget.Code),
				StationFrom = ConvertToStationExtLight(header.StationFrom),
				StationTo = ConvertToStationExtLight(header.StationTo),
				StationToBack = header.StationToBack != null && header.StationToBack.ESR != 0 ? ConvertToStationExtLight(header.StationToBack) : null,
				TypeFormation = new KeyValuePair<string, int>("", (int)header.TypeFormation),
				ViaStations = header.StationsVia.Select(x => ConvertToStationExtLight(x)).ToList(),
				SegmentsTariffLenght = ConvertToTariffSementsSettingsLight(header.TariffSegmentSettings)
			};
		}

		private static StationLight ConvertToStationExtLight(StationSharp station)
		{
			return new StationLight(station.ESR, station.RwAdminId);
		}

		/// <summary>
		/// Unlike the Com version, the user coefficients come from the Sharp special rate instead
		/// of being zeroed.
		/// </summary>
		private static ConsSpecialRateLight ConvertToConsSpecialRateLight(ConsSharp cons)
		{
			return new ConsSpecialRateLight
			{
				Forwarder = new KeyValuePair<string, int>("", cons.SpecialRate.Forwarder),
				Sender = new KeyValuePair<string, int>("", cons.SpecialRate.Sender),
				Recipient = new KeyValuePair<string, int>("", cons.SpecialRate.Recipient),
				UserCoeffEmptyWagonMileage = cons.SpecialRate.UserCoeffEmptyWagonMileage,
				UserRatePaymentUseWagon = cons.SpecialRate.UserRatePaymentUseWagon
			};
		}

		private static List<WagonLight> ConvertToWagonsLight(List<WagonSharp> wagons, int dispathcWagonUsingPurpose)
		{
			List<WagonLight> result = new List<WagonLight>(wagons.Count);
			foreach (WagonSharp wagon in wagons)
			{
				result.Add(ConvertToWagonLight(wagon, dispathcWagonUsingPurpose));
			}
			return result;
		}

		/// <summary>
		/// PurposeWagonUsing.Default here plays the role that -1 plays for Com wagons: the dispatch
		/// purpose is cast to PurposeWagonUsing and stored as its int. WagonAdditional is carried
		/// from Sharp input.
		/// </summary>
		private static WagonLight ConvertToWagonLight(WagonSharp wagon, int dispathcWagonUsingPurpose)
		{
			return new WagonLight
			{
				Axis = wagon.Axis,
				Cargoes = ConvertToCargosLight(wagon.Cargoes),
				Containers = ConvertToContainersLight(wagon.Containers),
				EquipmentWeight = wagon.EquipmentWeight,
				EquipOversize = ConvertOversize(wagon.EquipOversize),
				EscortCount = wagon.EscortCount,
				Number = wagon.Number,
				Ownership = new KeyValuePair<string, int>("", (int)wagon.Ownership),
				PurposeWagonUsing = new KeyValuePair<string, int>("", (int)(wagon.PurposeWagonUsing == PurposeWagonUsing.Default
					? (PurposeWagonUsing)dispathcWagonUsingPurpose : wagon.PurposeWagonUsing)),
				RealFreightCapacity = wagon.RealFreightCapacity,
				RwAdminId = new KeyValuePair<string, int>("", wagon.RwAdminId),
				RsType = ConvertToRsTypeLight(wagon.RsType),
				Substitution = new KeyValuePair<string, int>("", (int)wagon.Substitution),
				WagonOversize = ConvertOversize(wagon.WagonOversize),
				WagonAdditional = wagon.WagonAdditional
			};
		}

		/// <summary>
		/// Same rule as the array overload: an empty list sets IsByDefault and any code sets it
		/// false.
		/// </summary>
		private static ConsCoeffLight ConvertToConsCoeffLight(List<uint> codes)
		{
			return new ConsCoeffLight
			{
				Codes = codes.Select(x => new KeyValuePair<string, int>("", (int)x)).ToList(),
				IsByDefault = codes.Count == 0
			};
		}

		/// <summary>
		/// Copies the four sides field by field. No default is substituted here, so oversize must
		/// be non-null.
		/// </summary>
		private static OversizeLight ConvertOversize(OversizeSharp oversize)
		{
			return new OversizeLight
			{
				Bottom = oversize.Bottom,
				Extra = oversize.Extra,
				Side = oversize.Side,
				Top = oversize.Top
			};
		}

		private static List<CargoLight> ConvertToCargosLight(List<CargoSharp> cargos)
		{
			List<CargoLight> result = new List<CargoLight>(cargos.Count);
			foreach (CargoSharp cargo in cargos)
			{
				result.Add(ConvertToCargoLight(cargo));
			}
			return result;
		}

		/// <summary>
		/// Returns null for a null cargo, and WeightMin is carried here, unlike the Com path.
		/// </summary>
		private static CargoLight ConvertToCargoLight(CargoSharp cargo)
		{
			CargoLight result = null;
			if (cargo != null)
			{
				result = new CargoLight
				{
					CargoBulk = cargo.CargoBulk,
					CargoPerishable = cargo.CargoPerishable,
					CargoPreсooling = cargo.CargoPrecooling,
					DangerClass = cargo.DangerClass,
					DangerSubClass = cargo.DangerSubClass,
					EtsngCode = cargo.EtsngCode,
					EtsngRwAdminId = new KeyValuePair<string, int>("", cargo.EtsngRwAdminId),
					GngCode = cargo.GngCode,
					Oversize = ConvertOversize(cargo.Oversize),
					RealWeight = cargo.RealWeight,
					WeightMin = cargo.WeightMin
				};
			}
			return result;
		}

		private static List<ContainerLight> ConvertToContainersLight(List<ContainerSharp> cargos)
		{
			List<ContainerLight> result = new List<ContainerLight>(cargos.Count);
			foreach (ContainerSharp cargo in cargos)
			{
				result.Add(ConvertToContainerLight(cargo));
			}
			return result;
		}

		private static ContainerLight ConvertToContainerLight(ContainerSharp container)
		{
			return new ContainerLight
			{
				Cargoes = ConvertToCargosLight(container.Cargoes),
				Number = container.Number,
				Ownership = new KeyValuePair<string, int>("", (int)container.Ownership),
				RealFreightCapacity = container.RealFreightCapacity,
				RwAdminId = new KeyValuePair<string, int>("", container.RwAdminId),
				RsType = ConvertToRsTypeLight(container.RsType)
			};
		}

		private static RsTypeLight ConvertToRsTypeLight(RsTypeSharp rsType)
		{
			return new RsTypeLight
			{
				RollingStockId = rsType.RollingStockId
			};
		}

		/// <summary>
		/// The Sharp settings already hold calculation-side enums, so they are copied without
		/// casts. A null list gives an empty list.
		/// </summary>
		private static List<TariffSegmentSettingsLight> ConvertToTariffSementsSettingsLight(List<TariffSegmentSettingsSharp> tariff)
		{
			List<TariffSegmentSettingsLight> result = new List<TariffSegmentSettingsLight>();
			if (tariff != null)
			{
				foreach (var item in tariff)
				{
					result.Add(new TariffSegmentSettingsLight
					{
						PostType = item.PostType,
						RwAdminId = item.RwAdminId,
						TariffLenght = item.TariffLenght,
						TransportationKind = item.TransportationKind
					});
				}
			}
			return result;
		}
		#endregion

		#region Преобразование в общий класс

		/// <summary>
		/// Returns null for a null route. Header, lengths, trace and segments are copied without
		/// checking IsCalculated, so the lists must be non-null.
		/// </summary>
		internal static RouteSharp ConvertToRoute(RouteLight route)
		{
			RouteSharp result = null;
			if (route != null)
			{
				result = new RouteSharp
				{
					Header = ConvertToRouteHeader(route.Header),
					RouteLength = route.RouteLength,
					RouteTariffLength = route.RouteTariffLength,
					RouteTrace = ConvertToRouteTrace(route.RouteTrace),
					RwAdminsSegments = ConvertToRouteSegment(route.RwAdminsSegments)
				};
			}
			return result;
		}

		/// <summary>
		/// CountryResults is assigned, not copied, so this result and consRes share the same list.
		/// Notifications are appended into the result's own CalcNotifications list, while the items
		/// themselves are shared.
		/// </summary>
		internal static ConsCalcResultSharp ConvertToConsCalcResult(ConsCalcResultInner consRes)
		{
			ConsCalcResultSharp result = new ConsCalcResultSharp
			{
				CargoWeight = consRes.CargoWeight,
				CountryResults = consRes.CountryResults,
				CalculationOnDate = consRes.CalculationOnDate,
				ReasonCalculation = consRes.ReasonCalculation,
				Route = ConvertToRouteCons(consRes.Route),
				Tariff = consRes.Tariff,
				TravelTime = consRes.TravelTime,
				CalcCount = consRes.CalcCount,
				DateCreated = consRes.DateCreated,
				MaximumCalcCount = consRes.MaximumCalcCount
			};
			result.CalcNotifications.AddRange(consRes.CalcNotifications);
			return result;
		}

		/// <summary>
		/// Countries carry only their code, TypeFormation is cast back to FormationPlanEnum, and a
		/// null via list leaves StationsVia empty.
		/// </summary>
		private static RouteHeaderSharp ConvertToRouteHeader(RouteHeaderLight header)
		{
			RouteHeaderSharp result = new RouteHeaderSharp
			{
				TypeFormation = (FormationPlanEnum)header.TypeFormation.Value,
				CountrySource = ConvertToCountry(header.CountrySource.Value),
				CountryTarget = ConvertToCountry(header.CountryTarget.Value),
				StationFrom = ConvertToStation(header.StationFrom),
				StationTo = ConvertToStation(header.StationTo)
			};
			if (header.ViaStations != null)
			{
				for (int i = 0; i < header.ViaStations.Count; i++)
				{
					result.StationsVia.Add(ConvertToStation(header.ViaStations[i]));
				}
			}
			return result;
		}

		private static CountrySharp ConvertToCountry(int country)
		{
			return new CountrySharp
			{
				Code = country
			};
		}

		private static StationSharp ConvertToStation(StationLight station)
		{
			return new StationSharp(station.Id, station.RwAdminId);
		}

		/// <summary>
		/// Builds new Sharp trace points with the station's Id and RwAdminId, keeping the original
		/// order.
		/// </summary>
		private static List<RouteTraceSharp> ConvertToRouteTrace(List<RouteTraceLight> routeTrace)
		{
			List<RouteTraceSharp> result = new List<RouteTraceSharp>(routeTrace.Count);
			foreach (RouteTraceLight item in routeTrace)
			{
				result.Add(new RouteTraceSharp
				{
					Station = new StationSharp(item.Station.Id, item.Station.RwAdminId),
					Distance = item.Distance
				});
			}
			return result;
		}

		private static List<RouteSegmentSharp> ConvertToRouteSegment(List<RouteSegmentLight> routeSegment)
		{
			List<RouteSegmentSharp> result = new List<RouteSegmentSharp>(routeSegment.Count);
			foreach (RouteSegmentLight item in routeSegment)
			{
				result.Add(new RouteSegmentSharp
				{
					FirstStation = ConvertToStation(item.FirstStation),
					LastStation = ConvertToStation(item.LastStation),
					PostsType = (PostsTypeEnum)item.PostsType.Value,
					RealLength = item.RealLength,
					TariffLength = item.TariffLength,
					TransportationKind = (TransportationKindEnum)item.TransportationKind.Value
				});
			}
			return result;
		}

		/// <summary>
		/// Returns null for a null route. The header, comments and three legs are converted, each
		/// leg may be null, and the custom-route flag is not carried.
		/// </summary>
		private static RouteConsSharp ConvertToRouteCons(RouteConsLight route)
		{
			RouteConsSharp result = null;
			if (route != null)
			{
				result = new RouteConsSharp
				{
					Header = ConvertToRouteHeaderCons(route.Header),
					Comments = route.Comments,
					RouteBack = ConvertToRoute(route.RouteBack),
					RouteSupply = ConvertToRoute(route.RouteSupply),
					RouteTo = ConvertToRoute(route.RouteTo)
				};
			}
			return result;
		}

		/// <summary>
		/// Treats a back station with Id 0 the same as a missing one and stores null, matching the
		/// outbound provider conversion.
		/// </summary>
		private static RouteHeaderConsSharp ConvertToRouteHeaderCons(RouteHeaderConsLight header)
		{
			RouteHeaderConsSharp result = new RouteHeaderConsSharp
			{
				TypeFormation = (FormationPlanEnum)header.TypeFormation.Value,
				CountrySource = new CountrySharp { Code = header.CountrySource.Value },
				CountryTarget = new CountrySharp { Code = header.CountryTarget.Value },
				StationFrom = ConvertToStation(header.StationFrom),
				StationTo = ConvertToStation(header.StationTo),
				StationToBack = header.StationToBack == null ? null : (header.StationToBack.Id == 0 ? null : ConvertToStation(header.StationToBack))
			};
			if (header.ViaStations != null)
			{
				header.ViaStations.ForEach(p => result.StationsVia.Add(ConvertToStation(p)));
			}
			return result;
		}
		#endregion

		#region Конвертация классов расчета

		/// <summary>
		/// Copies the OK flag and the current and maximum calculation counts unchanged; the Sharp
		/// version below does the same.
		/// </summary>
		public static CalcCountInfoCom ConvertToCalcCountInfoCom(CalcCountInfo info)
		{
			return new CalcCountInfoCom
			{
				IsOk = info.IsOk,
				CurrentCalcCount = info.CurrentCalcCount,
				MaximumCalcCount = info.MaximumCalcCount
			};
		}

		public static CalcCountInfoSharp ConvertToCalcCountInfoSharp(CalcCountInfo info)
		{
			return new CalcCountInfoSharp
			{
				IsOk = info.IsOk,
				CurrentCalcCount = info.CurrentCalcCount,
				MaximumCalcCount = info.MaximumCalcCount
			};
		}

		#endregion
	}
}
