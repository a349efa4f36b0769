/*
 * Translates the calculator's own "light" models into the tariff provider's contract types before
 * a calculation, then translates the provider's results back afterwards. The outgoing path starts
 * at ConvertToTariffConsignment and the route converters, which fan out into per-wagon, container,
 * cargo, route and station helpers. The incoming path starts at
 * ConvertFromTariffConsCalcResultExt, which rebuilds country results, a recursive calculation log
 * tree and the route. Integer codes usually become enums by plain casts going out. Coming back,
 * several codes are checked with Enum.IsDefined and replaced by a fallback member when unknown.
 * Route names are rebuilt from codes on the way back: country names by a date lookup, and
 * formation, posts and kind names from the enum's ToString.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TMCalcExtended.LightObj;
using TMCalcExtended.Result;
using TMCalcExtended.ServiceTariffProviderProxy;
using LordaLia.Tariff.TariffProviderContracts;

namespace TMCalcExtended
{
    /// <summary>
    /// Stateless converter: apart from the read-only log-type table, every method builds fresh
    /// objects from its arguments and shares nothing between calls.
    /// </summary>
    internal static class TypesConverter
    {
        #region ToTariffProviderCalc

        /// <summary>
        /// The cast does not check range, so any int passes through, including values that name no
        /// enum member; the same holds for the other plain-cast converters in this region.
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
        /// Folds the Small dispatch type into Wagonload, so the provider never receives Small;
        /// every other value passes through as cast.
        /// </summary>
        private static DispatchTypeEnum DispatchTypeConvert(int baseType)
        {
            DispatchTypeEnum param = (DispatchTypeEnum)baseType;
            return param == DispatchTypeEnum.Small
                 ? DispatchTypeEnum.Wagonload
                 : param;
        }

        private static LordaLia.Tariff.TariffProviderContracts.DispatchComeBackEnum DispatchComeBackConvert(int comeBack)
        {
            return (LordaLia.Tariff.TariffProviderContracts.DispatchComeBackEnum)comeBack;
        }

        /// <summary>
        /// Freight maps to Freight and every other value is returned as cast, so the result equals
        /// the plain cast for any input.
        /// </summary>
        private static LordaLia.Tariff.TariffProviderContracts.DispatchSpeedEnum DispatchSpeedConvert(int speed)
        {
            LordaLia.Tariff.TariffProviderContracts.DispatchSpeedEnum param = (LordaLia.Tariff.TariffProviderContracts.DispatchSpeedEnum)speed;
            return param == LordaLia.Tariff.TariffProviderContracts.DispatchSpeedEnum.Freight
                ? LordaLia.Tariff.TariffProviderContracts.DispatchSpeedEnum.Freight
                : param;
        }

        private static LordaLia.Tariff.TariffProviderContracts.DispatchLocomotiveEnum DispatchLocomotiveConvert(int locomotive)
        {
            return (LordaLia.Tariff.TariffProviderContracts.DispatchLocomotiveEnum)locomotive;
        }

        #endregion

        /// <summary>
        /// Entry point for the outgoing direction: each nested part of the consignment is converted
        /// by its own helper, and scalar fields such as ids and dates are copied as they are.
        /// </summary>
        public static Consignment ConvertToTariffConsignment(ConsLight cons)
        {
            Consignment res = new Consignment
            {
                ConsId = cons.ConsId,
                DateCreated = cons.DateCreated,
                CargoEstimation = ConvertToTariffCargoEstimation(cons.CargoEstimation),
                Dispatch = ConvertToTariffDispatch(cons.Dispatch),
                Locomotive = ConvertToTariffLocomotive(cons.Locomotive),
                ModelDate = cons.ModelDate,
                RouteHeader = ConvertToTariffRouteHeader(cons.RouteHeader),
                SpecialRate = ConvertToTariffSpecialRate(cons.SpecialRate),
                CoeffCons = ConvertToTariffCoeffCons(cons.CoeffCons)
            };

            // WagonsSet holds groups of wagons; each inner list becomes one converted list added
            // to the result's WagonsSet, which must already exist because only Add is called on
            // it.
            cons.WagonsSet.ForEach(p => res.WagonsSet.Add(ConvertToTariffWagons(p)));

            return res;
        }

        /// <summary>
        /// Keeps the order of the group; the list is pre-sized to the input count.
        /// </summary>
        private static List<Wagon> ConvertToTariffWagons(List<WagonLight> wagons)
        {
            List<Wagon> res = new List<Wagon>(wagons.Count);
            wagons.ForEach(p => res.Add(ConvertToTariffWagon(p)));
            return res;
        }

        /// <summary>
        /// Builds the wagon-specific fields here, then lets FillTariffBoxBase copy the fields
        /// shared with containers, so both kinds of box are filled the same way.
        /// </summary>
        private static Wagon ConvertToTariffWagon(WagonLight wagon)
        {
            // A missing oversize becomes an empty OversizeLight, so the provider always gets an
            // Oversize object carrying its default Bottom, Side, Top and Extra values rather than
            // null.
            OversizeLight eqpOversize = wagon.EquipOversize ?? new OversizeLight();
            OversizeLight wagonOversize = wagon.WagonOversize ?? new OversizeLight();
            Wagon res = new Wagon
            {
                Axis = wagon.Axis,
                Containers = ConvertToTariffContainers(wagon.Containers),
                EquipmentWeight = wagon.EquipmentWeight,
                EscortCount = wagon.EscortCount,
                EquipOversize = new Oversize
                {
                    Bottom = eqpOversize.Bottom,
                    Side = eqpOversize.Side,
                    Top = eqpOversize.Top,
                    Extra = eqpOversize.Extra
                },
                WagonOversize = new Oversize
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
            // Called after the initializer so shared fields such as Cargoes, Number and RsType are
            // set on the finished wagon object.
            FillTariffBoxBase(res, wagon);
            return res;
        }

        private static List<Container> ConvertToTariffContainers(List<ContainerLight> containers)
        {
            List<Container> res = new List<Container>(containers.Count);
            containers.ForEach(p => res.Add(ConvertToTariffContainer(p)));
            return res;
        }

        /// <summary>
        /// A container carries only the shared box fields, so this is an empty Container filled by
        /// FillTariffBoxBase.
        /// </summary>
        private static Container ConvertToTariffContainer(ContainerLight container)
        {
            Container res = new Container();
            FillTariffBoxBase(res, container);
            return res;
        }

        /// <summary>
        /// Copies the fields that wagons and containers share; owner, ownership and registering
        /// administration are taken from the Value part of each light property.
        /// </summary>
        private static void FillTariffBoxBase(BoxBase boxBase, BoxBaseLight boxBaseLight)
        {
            boxBase.Cargoes = ConvertToTariffCargoes(boxBaseLight.Cargoes);
            boxBase.Length = boxBaseLight.Length;
            boxBase.Number = boxBaseLight.Number;
            boxBase.Owner = boxBaseLight.Owner.Value;
            boxBase.Ownership = OwnershipTypeConvert(boxBaseLight.Ownership.Value);
            boxBase.RealFreightCapacity = boxBaseLight.RealFreightCapacity;
            boxBase.RegRwAdmin = boxBaseLight.RegRwAdmin.Value;
            // Only the rolling stock id is carried over; other RsType data is not copied.
            boxBase.RsType = new RsType
            {
                RollingStockId = boxBaseLight.RsType.RollingStockId
            };
            boxBase.TareWeight = boxBaseLight.TareWeight;
        }

        private static List<Cargo> ConvertToTariffCargoes(List<CargoLight> cargoes)
        {
            List<Cargo> res = new List<Cargo>(cargoes.Count);
            cargoes.ForEach(p => res.Add(ConvertToTariffCargo(p)));
            return res;
        }

        /// <summary>
        /// A null cargo yields null, so the converted cargo list keeps a null entry at the same
        /// position instead of skipping it.
        /// </summary>
        private static Cargo ConvertToTariffCargo(CargoLight cargo)
        {
            Cargo res = null;
            if (cargo != null)
            {
                // As with wagons, a missing cargo oversize is sent as an Oversize with default
                // fields.
                OversizeLight cargOversize = cargo.Oversize ?? new OversizeLight();
                res = new Cargo
                {
                    CargoBulk = cargo.CargoBulk,
                    CargoPerishable = cargo.CargoPerishable,
                    CargoPreсooling = cargo.CargoPreсooling,
                    DangerClass = cargo.DangerClass,
                    DangerSubClass = cargo.DangerSubClass,
                    DangerUnCode = cargo.DangerUnCode,
                    EtsngCode = cargo.EtsngCode,
                    EtsngRwAdmin = cargo.EtsngRwAdmin,
                    Ett = cargo.Ett,
                    GngCode = cargo.GngCode,
                    Oversize = new Oversize
                    {
                        Bottom = cargOversize.Bottom,
                        Side = cargOversize.Side,
                        Top = cargOversize.Top,
                        Extra = cargOversize.Extra
                    },
                    RealWeight = cargo.RealWeight,
                    TariffClass = cargo.TariffClass,
                    IsUsersTariffClass = cargo.IsUsersTariffClass,
                    WeightMin = cargo.WeightMin,
                    IsUsersWeightMin = cargo.IsUsersWeightMin
                };
            }
            return res;
        }

        /// <summary>
        /// The header is always converted. The supply, outbound and return legs and the comments
        /// are copied only once the route reports IsCalculated, so an unbuilt route goes out as a
        /// header alone.
        /// </summary>
        public static RouteCons ConvertToTariffRouteCons(RouteConsLight route)
        {
            RouteCons res = new RouteCons(ConvertToTariffRouteHeader(route.Header));
            if (route.IsCalculated())
            {
                res.Comments = route.Comments;
                res.IsCustomRoute = route.IsCustomRoute;
                res.RouteSupply = ConvertToTariffRoute(route.RouteSupply);
                res.RouteTo = ConvertToTariffRoute(route.RouteTo);
                res.RouteBack = ConvertToTariffRoute(route.RouteBack);
            }
            return res;
        }

        /// <summary>
        /// Null in gives null out, which lets optional legs such as supply or return stay absent.
        /// Lengths, trace and per-administration segments are copied only for a calculated route.
        /// </summary>
        public static Route ConvertToTariffRoute(RouteLight route)
        {
            Route res = null;
            if (route != null)
            {
                res = new Route(ConvertToTariffRouteHeader(route.Header));
                if (route.IsCalculated())
                {
                    res.RouteLength = route.RouteLength;
                    res.RouteTariffLength = route.RouteTariffLength;
                    res.RouteTrace = ConvertToTariffRouteTrace(route.RouteTrace);
                    res.RwAdminsSegments = ConvertToTariffRouteSegments(route.RwAdminsSegments);
                }
            }
            return res;
        }

        /// <summary>
        /// Variant for consignment headers: besides the base fields it carries the optional
        /// wagons-supply and return stations, each left null when the light header has none.
        /// </summary>
        public static RouteHeaderCons ConvertToTariffRouteHeader(RouteHeaderConsLight header)
        {
            // Formation plan and both countries are name/code pairs on the light side; only the
            // numeric Value is sent, and the name is rebuilt on the way back.
            RouteHeaderCons res = new RouteHeaderCons
            {
                TypeFormation = FormationPlanConvert(header.TypeFormation.Value),
                CountrySource = new Country
                {
                    Code = header.CountrySource.Value
                },
                CountryTarget = new Country
                {
                    Code = header.CountryTarget.Value
                },
                StationFrom = ConvertToTariffStationExt(header.StationFrom),
                StationTo = ConvertToTariffStationExt(header.StationTo),
                StationFromWagonsSupply = header.StationFromWagonsSupply == null
                    ? null
                    : ConvertToTariffStationExt(header.StationFromWagonsSupply),
                StationToBack = header.StationToBack == null
                    ? null
                    : ConvertToTariffStationExt(header.StationToBack)
            };
            // Via stations are optional; when present they are appended in order to the result's
            // existing ViaStations collection.
            if (header.ViaStations != null)
            {
                header.ViaStations.ForEach(p => res.ViaStations.Add(ConvertToTariffStationExt(p)));
            }
            return res;
        }

        /// <summary>
        /// Base header variant with the same field mapping as the consignment version, minus the
        /// supply and return stations.
        /// </summary>
        public static RouteHeader ConvertToTariffRouteHeader(RouteHeaderLight header)
        {
            RouteHeader res = new RouteHeader
            {
                TypeFormation = FormationPlanConvert(header.TypeFormation.Value),
                CountrySource = new Country
                {
                    Code = header.CountrySource.Value
                },
                CountryTarget = new Country
                {
                    Code = header.CountryTarget.Value
                },
                StationFrom = ConvertToTariffStationExt(header.StationFrom),
                StationTo = ConvertToTariffStationExt(header.StationTo)
            };
            if (header.ViaStations != null)
            {
                header.ViaStations.ForEach(p => res.ViaStations.Add(ConvertToTariffStationExt(p)));
            }
            return res;
        }

        /// <summary>
        /// One segment per railway administration section, kept in route order.
        /// </summary>
        private static List<RouteSegment> ConvertToTariffRouteSegments(List<RouteSegmentLight> segments)
        {
            List<RouteSegment> res = new List<RouteSegment>(segments.Count);
            segments.ForEach(p => res.Add(ConvertToTariffRouteSegment(p)));
            return res;
        }

        /// <summary>
        /// Posts type and transportation kind travel as the numeric Value of their light pairs.
        /// </summary>
        private static RouteSegment ConvertToTariffRouteSegment(RouteSegmentLight seg)
        {
            return new RouteSegment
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
        /// Each trace point pairs a station with its distance, converted in order.
        /// </summary>
        private static List<RouteTrace> ConvertToTariffRouteTrace(List<RouteTraceLight> trace)
        {
            List<RouteTrace> res = new List<RouteTrace>(trace.Count);
            trace.ForEach(p => res.Add(new RouteTrace
            {
                Distance = p.Distance,
                Station = ConvertToTariffStationExt(p.Station)
            }));
            return res;
        }

        /// <summary>
        /// Only the station id and its railway administration id are sent; the provider identifies
        /// stations by this pair.
        /// </summary>
        private static Station ConvertToTariffStationExt(StationLight station)
        {
            return new Station(station.Id, station.RwAdminId);
        }

        /// <summary>
        /// The base dispatch type goes through DispatchTypeConvert, so Small is sent as Wagonload.
        /// </summary>
        private static Dispatch ConvertToTariffDispatch(DispatchLight dispatch)
        {
            return new Dispatch
            {
                DispatchBaseType = DispatchTypeConvert(dispatch.DispatchBaseType),
                DispatchCategory = dispatch.DispatchCategory,
                DispatchParameters = ConvertToTariffDispatchParameters(dispatch.DispatchParameters)
            };
        }

        /// <summary>
        /// Comeback and speed come in as the Value part of their light properties and are cast to
        /// the provider enums; the boolean flags are copied as they are.
        /// </summary>
        private static DispatchParameters ConvertToTariffDispatchParameters(DispatchParametersLight parameters)
        {
            return new DispatchParameters
            {
                IsAfterDeconcentration = parameters.IsAfterDeconcentration,
                IsComeback = DispatchComeBackConvert(parameters.IsComeback.Value),
                IsConsignorsRoute = parameters.IsConsignorsRoute,
                IsContSetWagon = parameters.IsContSetWagon,
                Speed = DispatchSpeedConvert(parameters.Speed.Value)
            };
        }

        /// <summary>
        /// Each party of the special rate is reduced to its Value.
        /// </summary>
        private static ConsSpecialRate ConvertToTariffSpecialRate(ConsSpecialRateLight rate)
        {
            return new ConsSpecialRate
            {
                Forwarder = rate.Forwarder.Value,
                Recipient = rate.Recipient.Value,
                Sender = rate.Sender.Value
            };
        }

        /// <summary>
        /// Sends the declared cargo value with the currency id taken from the light currency's
        /// Value.
        /// </summary>
        private static ConsCargoEstimation ConvertToTariffCargoEstimation(ConsCargoEstimationLight estimation)
        {
            return new ConsCargoEstimation
            {
                CurrencyId = estimation.CurrencyId.Value,
                Value = estimation.Value
            };
        }

        /// <summary>
        /// Sends only the declared locomotive type, cast from its Value.
        /// </summary>
        private static ConsLocomotive ConvertToTariffLocomotive(ConsLocomotiveLight locomotive)
        {
            return new ConsLocomotive
            {
                DeclaredType = DispatchLocomotiveConvert(locomotive.DeclaredType.Value)
            };
        }

        /// <summary>
        /// When the light coefficients are marked as default, an empty array is sent; otherwise
        /// each code's Value is cast to uint, keeping the list order.
        /// </summary>
        private static uint[] ConvertToTariffCoeffCons(ConsCoeffLight coeff)
        {
            uint[] res = coeff.IsByDefault
                ? new uint[0]
                : coeff.Codes.Select(p => (uint)p.Value).ToArray();
            return res;
        }

        #region FromTariffProviderCalc

        /// <summary>
        /// Reverse casts from provider enums to the calculator's own enums; they rely on both sides
        /// using the same numeric codes.
        /// </summary>
        private static ReasonCalculationEnum ReasonCalculationConvert(LordaLia.Tariff.TariffProviderContracts.ReasonCalculationEnum reason)
        {
            return (ReasonCalculationEnum)reason;
        }

        private static FormViewEnum FormViewConvert(LordaLia.Tariff.TariffProviderContracts.FormViewEnum view)
        {
            return (FormViewEnum)view;
        }

        private static TMCalcExtended.FormationPlanEnum FormationPlanConvert(LordaLia.Tariff.TariffProviderContracts.FormationPlanEnum plan)
        {
            return (TMCalcExtended.FormationPlanEnum)plan;
        }

        private static TMCalcExtended.TransportationKindEnum TranspotationKindConvert(LordaLia.Tariff.TariffProviderContracts.TransportationKindEnum vid)
        {
            return (TMCalcExtended.TransportationKindEnum)vid;
        }

        private static TMCalcExtended.PostsTypeEnum PostsTypeConvert(LordaLia.Tariff.TariffProviderContracts.PostsTypeEnum kind)
        {
            return (TMCalcExtended.PostsTypeEnum)kind;
        }

        /// <summary>
        /// Unlike the plain casts, this and the following converters check Enum.IsDefined first: a
        /// code with no matching member becomes BASE_NOT_FOUND here, NONE for measure units, None
        /// for special rate, coefficient type and math operation, and Unknown for notification
        /// category.
        /// </summary>
        private static NormDocEnum NormDocConvert(int normDoc)
        {
            return Enum.IsDefined(typeof(NormDocEnum), normDoc)
                ? (NormDocEnum)normDoc
                : NormDocEnum.BASE_NOT_FOUND;
        }

        private static MeasureUnitEnum MeasureUnitConverter(int unit)
        {
            return Enum.IsDefined(typeof(MeasureUnitEnum), unit)
                ? (MeasureUnitEnum)unit
                : MeasureUnitEnum.NONE;
        }

        private static SpecialRateEnum SpecialRateConverter(int rate)
        {
            return Enum.IsDefined(typeof(SpecialRateEnum), rate)
                ? (SpecialRateEnum)rate
                : SpecialRateEnum.None;
        }

        private static CoeffTypeEnum CoeffTypeConverter(int coeffType)
        {
            return Enum.IsDefined(typeof(CoeffTypeEnum), coeffType)
                ? (CoeffTypeEnum)coeffType
                : CoeffTypeEnum.None;
        }

        private static MathOperationEnum MathOperationConverter(int mathOper)
        {
            return Enum.IsDefined(typeof(MathOperationEnum), mathOper)
                ? (MathOperationEnum)mathOper
                : MathOperationEnum.None;
        }

        private static NotificationCategoryEnum NotificationCategoryConverter(int category)
        {
            return Enum.IsDefined(typeof(NotificationCategoryEnum), category)
                ? (NotificationCategoryEnum)category
                : NotificationCategoryEnum.Unknown;
        }

        /// <summary>
        /// Entry point for the incoming direction. Null yields null. A successful result is
        /// converted in full; a failed one keeps only the status, dates and source id.
        /// Notifications are attached in both cases.
        /// </summary>
        public static ConsCalcResult ConvertFromTariffConsCalcResultExt(ConsCalcResultExt result)
        {
            ConsCalcResult res = null;
            if (result != null)
            {
                if (result.IsResaltOk)
                {
                    // DateCreated is stamped with today's local date at conversion time, not taken
                    // from the provider result.
                    res = new ConsCalcResult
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
                        Tariff = ConvertFromTariffCostValue(result.Tariff),
                        TravelTime = result.TravelTime,
                        CalcCount = result.CalcCount,
                        MaximumCalcCount= result.MaximumCalcCount
                    };
                }
                else
                {
                    res = new ConsCalcResult
                    {
                        IsResultOk = result.IsResaltOk,
                        CalculationOnDate = result.CalculationOnDate,
                        DateCreated = DateTime.Today,
                        SourceConsId = result.SourceConsId
                    };
                }
                // Runs after either branch, so a failed calculation still carries the provider's
                // explanatory notifications.
                ConvertFromTariffCalcNotifications(res, result.CalcNotifications);
            }
            return res;
        }

        /// <summary>
        /// The two counters are returned as strings, using ToString with the current culture's
        /// formatting.
        /// </summary>
        public static ComCalcCount ConvertFromCalcCount(CalcCountInfo info)
        {
            return new ComCalcCount()
            {
                CurrentCalcCount = info.CurrentCalcCount.ToString(),
                IsOk = info.IsOk,
                MaximumCalcCount = info.MaximumCalcCount.ToString()
            };
        }

        /// <summary>
        /// Appends to the existing notification list of the result; a null result or a null or
        /// empty item list leaves it untouched.
        /// </summary>
        private static void ConvertFromTariffCalcNotifications(ConsCalcResult calcResult, List<LordaLia.Tariff.TariffProviderContracts.NotificationItem> items)
        {
            if (calcResult != null && items != null && items.Count > 0)
            {
                items.ForEach(p => calcResult.CalcNotification.Notifications.Add(new Result.NotificationItem
                {
                    Category = NotificationCategoryConverter(p.Category),
                    Description = p.Description,
                    Justification = p.Justification,
                    MessageCode = p.MessageCode,
                    MessageText = p.MessageText
                }));
            }
        }

        /// <summary>
        /// One CountryResult per country, in the provider's order.
        /// </summary>
        private static List<CountryResult> ConvertFromTariffCountriesResult(List<LordaLia.Tariff.TariffProviderContracts.CountryResult> countries)
        {
            List<CountryResult> res = new List<CountryResult>(countries.Count);
            countries.ForEach(p => res.Add(ConvertFromTariffCountryResult(p)));
            return res;
        }

        private static CountryResult ConvertFromTariffCountryResult(LordaLia.Tariff.TariffProviderContracts.CountryResult countryResult)
        {
            return new CountryResult
            {
                CountryId = countryResult.CountryId,
                CountryName = countryResult.CountryName,
                Tariff = ConvertFromTariffCostValue(countryResult.Tariff),
                CountryUnits = ConvertFromTariffCountryUnits(countryResult.CountryUnits)
            };
        }

        private static List<CountryUnit> ConvertFromTariffCountryUnits(List<LordaLia.Tariff.TariffProviderContracts.CountryUnit> results)
        {
            List<CountryUnit> res = new List<CountryUnit>(results.Count);
            results.ForEach(p => res.Add(ConvertFromTariffCountryUnit(p)));
            return res;
        }

        /// <summary>
        /// Copies the unit's scalar fields, then its comment, document link and form view, and
        /// finally rebuilds its log subtree under it.
        /// </summary>
        private static CountryUnit ConvertFromTariffCountryUnit(LordaLia.Tariff.TariffProviderContracts.CountryUnit result)
        {
            CountryUnit res = new CountryUnit
            {
                CountryId = result.CountryId,
                CountryName = result.CountryName,
                GroupIndex = result.GroupIndex,
                ReasonCalculation = ReasonCalculationConvert(result.ReasonCalculation),
                PostsType = PostsTypeConvert(result.PostsType),
                TransportationKind = TranspotationKindConvert(result.TransportationKind),
                NormDoc = NormDocConvert(result.NormDoc),
                StationFromId = result.StationFromId,
                StationToId = result.StationToId,
                RouteLength = result.RouteLength,
                Tariff = ConvertFromTariffCostValue(result.Tariff),
                TravelTime = result.TravelTime,
                VatPercentage = result.VatPercentage
            };
            // Fills the LogUnitResult base fields the initializer leaves out, because CountryUnit
            // is itself a log node.
            FillLogUnitResult(res, result);
            // Child log entries become Childs of this unit, so the whole calculation log hangs
            // below each country unit.
            ConvertFromTariffCountryUnitLog(res, result.Childs);
            return res;
        }

        /// <summary>
        /// Depth-first rebuild: each child is converted, its own children are attached to it
        /// recursively, and only then is it added to the parent, so sibling order and tree shape
        /// are kept.
        /// </summary>
        private static void ConvertFromTariffCountryUnitLog(LogUnitResult parent, List<LordaLia.Tariff.TariffProviderContracts.LogUnitResult> logUnitCalc)
        {
            foreach (LordaLia.Tariff.TariffProviderContracts.LogUnitResult item in logUnitCalc)
            {
                LogUnitResult cur = ConvertFromTariffLogUnitResult(item);
                ConvertFromTariffCountryUnitLog(cur, item.Childs);
                parent.Childs.Add(cur);
            }
        }

        /// <summary>
        /// Maps each provider log node type to its converter. The lookup uses the exact runtime
        /// type, so a subclass that is not listed does not fall back to its base type's entry.
        /// </summary>
        private static readonly Dictionary<Type, Func<LordaLia.Tariff.TariffProviderContracts.LogUnitResult, LogUnitResult>> logUnitResultDic =
            new Dictionary<Type, Func<LordaLia.Tariff.TariffProviderContracts.LogUnitResult, LogUnitResult>>
            {
                { typeof(LordaLia.Tariff.TariffProviderContracts.TariffResult), ConvertFromTariffResult },
                { typeof(LordaLia.Tariff.TariffProviderContracts.TariffUnitBasic), ConvertFromTariffUnitBasic },
                { typeof(LordaLia.Tariff.TariffProviderContracts.TariffUnitResult), ConvertFromTariffUnitResult },
                { typeof(LordaLia.Tariff.TariffProviderContracts.CoeffUnit), ConvertFromTariffCoeffUnit },
                { typeof(LordaLia.Tariff.TariffProviderContracts.CoeffValueUnit), ConvertFromTariffCoeffValueUnit },
                { typeof(LordaLia.Tariff.TariffProviderContracts.LogUnitResult), ConvertFromTariffUnknownLog }
            };

        /// <summary>
        /// Picks the converter registered for the node's exact runtime type; a type not in the
        /// table becomes a placeholder node from GetUnknownCalcLog.
        /// </summary>
        private static LogUnitResult ConvertFromTariffLogUnitResult(LordaLia.Tariff.TariffProviderContracts.LogUnitResult logUnit)
        {
            LogUnitResult res = null;
            Func<LordaLia.Tariff.TariffProviderContracts.LogUnitResult, LogUnitResult> func;
            if (logUnitResultDic.TryGetValue(logUnit.GetType(), out func))
            {
                res = func(logUnit);
            }
            else
            {
                res = GetUnknownCalcLog(logUnit);
            }
            return res;
        }

        /// <summary>
        /// The table lookup guarantees the runtime type, so the as-cast here yields a non-null
        /// TariffResult; the other typed converters below rely on the same guarantee.
        /// </summary>
        private static LogUnitResult ConvertFromTariffResult(LordaLia.Tariff.TariffProviderContracts.LogUnitResult logUnit)
        {
            LordaLia.Tariff.TariffProviderContracts.TariffResult param = logUnit as LordaLia.Tariff.TariffProviderContracts.TariffResult;
            TariffResult res = new TariffResult
            {
                Measure = ConvertFromTariffMeasure(param.Measure),
                Tariff = ConvertFromTariffCostValue(param.Tariff),
                TariffUnit = ConvertFromTariffCostValue(param.TariffUnit)
            };
            FillLogUnitResult(res, logUnit);
            return res;
        }

        private static LogUnitResult ConvertFromTariffUnitBasic(LordaLia.Tariff.TariffProviderContracts.LogUnitResult logUnit)
        {
            LordaLia.Tariff.TariffProviderContracts.TariffUnitBasic param = logUnit as LordaLia.Tariff.TariffProviderContracts.TariffUnitBasic;
            TariffUnitBasic res = new TariffUnitBasic
            {
                Formula = param.Formula,
                Measure = ConvertFromTariffMeasure(param.Measure),
                Name = param.Name,
                TariffBasic = param.TariffBasic
            };
            FillLogUnitResult(res, logUnit);
            return res;
        }

        private static LogUnitResult ConvertFromTariffUnitResult(LordaLia.Tariff.TariffProviderContracts.LogUnitResult logUnit)
        {
            LordaLia.Tariff.TariffProviderContracts.TariffUnitResult param = logUnit as LordaLia.Tariff.TariffProviderContracts.TariffUnitResult;
            TariffUnitResult res = new TariffUnitResult
            {
                Base4Calculate = NormDocConvert(param.Base4Calculate),
                BasicTariff = param.BasicTariff,
                Schema = param.Schema,
                SchemaName = param.SchemaName,
                SpecialRate = SpecialRateConverter(param.SpecialRate),
                SubSchema = param.SubSchema,
                Measure = ConvertFromTariffMeasure(param.Measure),
                Tariff = ConvertFromTariffCostValue(param.Tariff),
                TariffUnit = ConvertFromTariffCostValue(param.TariffUnit),
                WagonCargoWeight = param.WagonCargoWeight,
                WagonCount = param.WagonCount,
                ContainerCount = param.ContainerCount,
                WagonGroupID = param.WagonGroupID,
                WagonWeightCalc = param.WagonWeightCalc
            };
            FillLogUnitResult(res, logUnit);
            return res;
        }

        private static LogUnitResult ConvertFromTariffCoeffUnit(LordaLia.Tariff.TariffProviderContracts.LogUnitResult logUnit)
        {
            LordaLia.Tariff.TariffProviderContracts.CoeffUnit param = logUnit as LordaLia.Tariff.TariffProviderContracts.CoeffUnit;
            CoeffUnit res = new CoeffUnit
            {
                CodeTariff = param.CodeTariff,
                OriginalValue = ConvertFromTariffCostValue(param.OriginalValue),
                OriginalValueUnit = ConvertFromTariffCostValue(param.OriginalValueUnit),
                Value = ConvertFromTariffCostValue(param.Value),
                ValueUnit = ConvertFromTariffCostValue(param.ValueUnit)
            };
            // Coefficient base fields are filled after the initializer; CodeTariff is written
            // again there from the same source property.
            FillCoeffBase(res, param);
            FillLogUnitResult(res, logUnit);
            return res;
        }

        /// <summary>
        /// Copies the coefficient value with the sums before and after applying it, then the shared
        /// coefficient and log fields.
        /// </summary>
        private static LogUnitResult ConvertFromTariffCoeffValueUnit(LordaLia.Tariff.TariffProviderContracts.LogUnitResult logUnit)
        {
            LordaLia.Tariff.TariffProviderContracts.CoeffValueUnit param = logUnit as LordaLia.Tariff.TariffProviderContracts.CoeffValueUnit;
            CoeffValueUnit res = new CoeffValueUnit
            {
                CodeTariff = param.CodeTariff,
                CoeffValue = param.CoeffValue,
                Round = param.Round,
                SumAfter = param.SumAfter,
                SumBefore = param.SumBefore
            };
            FillCoeffBase(res, param);
            FillLogUnitResult(res, logUnit);
            return res;
        }

        /// <summary>
        /// Handles nodes whose type is exactly the provider's base LogUnitResult: only comment,
        /// document link and form view carry over.
        /// </summary>
        private static LogUnitResult ConvertFromTariffUnknownLog(LordaLia.Tariff.TariffProviderContracts.LogUnitResult logUnit)
        {
            LogUnitResult res = new LogUnitResult();
            FillLogUnitResult(res, logUnit);
            return res;
        }

        /// <summary>
        /// The measure tuple is (unit code, weight unit code, text). Both codes go through
        /// MeasureUnitConverter, so an unknown code such as one outside MeasureUnitEnum becomes
        /// NONE while the text is kept unchanged.
        /// </summary>
        private static Tuple<MeasureUnitEnum, MeasureUnitEnum, string> ConvertFromTariffMeasure(Tuple<int, int, string> measure)
        {
            MeasureUnitEnum unit = MeasureUnitConverter(measure.Item1);
            MeasureUnitEnum weightUnit = MeasureUnitConverter(measure.Item2);
            return new Tuple<MeasureUnitEnum, MeasureUnitEnum, string>(unit, weightUnit, measure.Item3);
        }

        /// <summary>
        /// An empty provider cost becomes a default CostValue; otherwise currency, rounding, cost,
        /// VAT and cost with VAT are passed to the constructor in that order.
        /// </summary>
        private static CostValue ConvertFromTariffCostValue(LordaLia.Tariff.TariffProviderContracts.CostValue cost)
        {
            return cost.IsEmpty()
                 ? new CostValue()
                 : new CostValue(cost.CurrencyId, cost.Round, cost.Cost, cost.Vat, cost.CostVat);
        }

        /// <summary>
        /// Shared tail for every typed log converter: copies the fields all log nodes have.
        /// </summary>
        private static void FillLogUnitResult(LogUnitResult unitResult, LordaLia.Tariff.TariffProviderContracts.LogUnitResult logUnit)
        {
            unitResult.Comment = logUnit.Comment;
            unitResult.DocumentLink = logUnit.DocumentLink;
            unitResult.FormView = FormViewConvert(logUnit.FormView);
        }

        private static void FillCoeffBase(CoeffBase coeff, LordaLia.Tariff.TariffProviderContracts.CoeffBase log)
        {
            coeff.CodeTariff = log.CodeTariff;
            coeff.CoeffType = CoeffTypeConverter(log.CoeffType);
            coeff.CurrencyRate = log.CurrencyRate;
            coeff.ExclusiveTariffCode = log.ExclusiveTariffCode;
            coeff.Formula = log.Formula;
            coeff.MathOperation = MathOperationConverter(log.MathOperation);
            coeff.Measure = ConvertFromTariffMeasure(log.Measure);
            coeff.Name = log.Name;
        }

        /// <summary>
        /// Placeholder for an unregistered log type: the comment records the runtime type name and
        /// the document link is kept, but the form view and any typed data are not copied.
        /// </summary>
        private static LogUnitResult GetUnknownCalcLog(LordaLia.Tariff.TariffProviderContracts.LogUnitResult logUnit)
        {
            return new LogUnitResult
            {
                Comment = string.Format("Unknown LogUnitResult:<{0}>", logUnit.GetType().Name),
                DocumentLink = logUnit.DocumentLink
            };
        }

        #endregion

        /// <summary>
        /// Null gives null. Otherwise the header is rebuilt with names for the given date, and each
        /// of the three legs is converted separately, so any leg may be null.
        /// </summary>
        public static RouteConsLight ConvertFromTariffRoute(DateTime onDate, LordaLia.Tariff.TariffProviderContracts.RouteCons route)
        {
            return route == null
                ? null
                : new RouteConsLight(ConvertFromTariffRouteHeader(onDate, route.Header))
                {
                    IsCustomRoute = route.IsCustomRoute,
                    Comments = route.Comments,
                    RouteSupply = ConvertFromTariffRoute(onDate, route.RouteSupply),
                    RouteTo = ConvertFromTariffRoute(onDate, route.RouteTo),
                    RouteBack = ConvertFromTariffRoute(onDate, route.RouteBack)
                };
        }

        /// <summary>
        /// Mirrors ConvertToTariffRoute: for a route that is not calculated only the header comes
        /// back, and trace points and segments are appended to the result's existing lists in
        /// order.
        /// </summary>
        public static RouteLight ConvertFromTariffRoute(DateTime onDate, LordaLia.Tariff.TariffProviderContracts.Route route)
        {
            if (route == null)
                return null;
            RouteLight res = new RouteLight(ConvertFromTariffRouteHeader(onDate, route.Header));
            if (route.IsCalculated())
            {
                res.RouteLength = route.RouteLength;
                res.RouteTariffLength = route.RouteTariffLength;
                route.RouteTrace.ForEach(p => res.RouteTrace.Add(new RouteTraceLight
                {
                    Station = ConvertFromTariffStationExt(onDate, p.Station),
                    Distance = p.Distance
                }));
                route.RwAdminsSegments.ForEach(p => res.RwAdminsSegments.Add(ConvertFromTariffRouteSegments(onDate, p)));
            }
            return res;
        }

        /// <summary>
        /// Builds the consignment header from the base header, then adds the optional supply and
        /// return stations, each left null when absent.
        /// </summary>
        private static RouteHeaderConsLight ConvertFromTariffRouteHeader(DateTime onDate, RouteHeaderCons header)
        {
            // The cast to RouteHeader makes the call resolve to the base-header overload; without
            // it the call would resolve to this same method and recurse.
            return new RouteHeaderConsLight(ConvertFromTariffRouteHeader(onDate, (RouteHeader)header))
            {
                StationFromWagonsSupply = header.StationFromWagonsSupply == null
                    ? null
                    : ConvertFromTariffStationExt(onDate, header.StationFromWagonsSupply),
                StationToBack = header.StationToBack == null
                    ? null
                    : ConvertFromTariffStationExt(onDate, header.StationToBack)
            };
        }

        /// <summary>
        /// Restores name/code pairs: country names come from FakeAppModelManager.GetNameCountry for
        /// the code on onDate, and the formation name is the provider enum's ToString, paired with
        /// its numeric code.
        /// </summary>
        private static RouteHeaderLight ConvertFromTariffRouteHeader(DateTime onDate, RouteHeader header)
        {
            // Creates a RouteHeaderConsLight but returns it as RouteHeaderLight; the
            // consignment-only stations stay unset here and are added by the caller when needed.
            RouteHeaderConsLight res = new RouteHeaderConsLight
            {
                CountrySource = new KeyValuePair<string, int>(FakeAppModelManager.GetNameCountry(onDate, header.CountrySource.Code), header.CountrySource.Code),
                CountryTarget = new KeyValuePair<string, int>(FakeAppModelManager.GetNameCountry(onDate, header.CountryTarget.Code), header.CountryTarget.Code),
                StationFrom = ConvertFromTariffStationExt(onDate, header.StationFrom),
                StationTo = ConvertFromTariffStationExt(onDate, header.StationTo),
                TypeFormation = new KeyValuePair<string, int>(header.TypeFormation.ToString(), (int)FormationPlanConvert(header.TypeFormation))
            };
            // Via stations are optional on the provider side too and are appended in order only
            // when present.
            if (header.ViaStations != null)
            {
                header.ViaStations.ForEach(p => res.ViaStations.Add(ConvertFromTariffStationExt(onDate, p)));
            }
            return res;
        }

        /// <summary>
        /// Rebuilds a light station from the id and railway administration id pair; onDate is
        /// accepted but not used in building it.
        /// </summary>
        private static StationLight ConvertFromTariffStationExt(DateTime onDate, LordaLia.Tariff.TariffProviderContracts.Station station)
        {
            return new StationLight(station.Id, station.RwAdminId);
        }

        /// <summary>
        /// Posts type and transportation kind come back as pairs of the provider enum's name and
        /// its numeric code; for example a member named X with code 2 becomes the pair ("X", 2).
        /// </summary>
        private static RouteSegmentLight ConvertFromTariffRouteSegments(DateTime onDate, RouteSegment segment)
        {
            return new RouteSegmentLight
            {
                FirstStation = ConvertFromTariffStationExt(onDate, segment.FirstStation),
                LastStation = ConvertFromTariffStationExt(onDate, segment.LastStation),
                TariffLength = segment.TariffLength,
                RealLength = segment.RealLength,
                PostsType = new KeyValuePair<string, int>(segment.PostsType.ToString(), (int)segment.PostsType),
                TransportationKind = new KeyValuePair<string, int>(segment.TransportationKind.ToString(), (int)segment.TransportationKind)
            };
        }
    }
}
