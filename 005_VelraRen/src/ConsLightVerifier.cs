/*
 * Checks a ConsLight or a RouteHeaderLight for consistency and collects one Ukrainian-language
 * message per failed check in a single shared StringBuilder. Each public entry point clears that
 * builder and then runs a private implementation, so ErrorMsg reflects only the most recent call
 * on this instance. The consignment path first lets the dispatch correct its own parameter values,
 * then runs route, speed, dispatch, formation, return and container-set checks. It combines them
 * with &=, so every check runs and reports even after one has failed. Exceptions raised inside the
 * checks are caught and become a false result plus a message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace FenviTo
{
    //  Class-helper for ConsLight
    internal class ConsLightVerifier
    {
        /// <summary>
        /// Joins the messages appended since the last ConsValidateAndFix or RouteHeaderValidate
        /// call, one per line; read it after a call returns false to see why.
        /// </summary>
        public string ErrorMsg
        {
            get
            {
                return _errorSb.ToString();
            }
        }

        /// <summary>
        /// Returns true only when every check passed; it can change cons, because the dispatch
        /// corrects and fixes its own values during validation.
        /// </summary>
        public bool ConsValidateAndFix(ConsLight cons)
        {
            _errorSb.Clear();
            return ConsValidateAndFixImp(cons);
        }

        public bool RouteHeaderValidate(RouteHeaderLight routeHeader)
        {
            _errorSb.Clear();
            return RouteHeaderValidateImp(routeHeader);
        }

        /// <summary>
        /// A null header returns false with one message; otherwise each failed check adds its own
        /// line, so several problems are reported together. The try block turns any exception
        /// raised while reading the stations into a false result carrying the exception text.
        /// </summary>
        private bool RouteHeaderValidateImp(RouteHeaderLight routeHeader)
        {
            bool res = true;
            if (routeHeader != null)
            {
                try
                {
                    if (routeHeader.StationFrom == null)
                    {
                        res = false;
                        _errorSb.AppendLine("Станція відправки не задана.");
                    }
                    if (routeHeader.StationTo == null)
                    {
                        res = false;
                        _errorSb.AppendLine("Станція призначення не задана.");
                    }
                    // Stations are compared by Id, not by reference, so two distinct objects with
                    // the same Id count as the same station.
                    if (routeHeader.StationFrom.Id == routeHeader.StationTo.Id)
                    {
                        res = false;
                        _errorSb.AppendLine("Станції відправки та призначення співпадають.");
                    }
                    // Contains relies on the station type's equality, whereas the duplicate check
                    // below groups by Id.
                    if (routeHeader.ViaStations.Contains(routeHeader.StationFrom))
                    {
                        res = false;
                        _errorSb.AppendLine("Перелік станцій, через які повинен проходити маршрут містить станцію відправки.");
                    }
                    if (routeHeader.ViaStations.Contains(routeHeader.StationTo))
                    {
                        res = false;
                        _errorSb.AppendLine("Перелік станцій, через які повинен проходити маршрут містить станцію призначення.");
                    }
                    // Grouping by Id gives fewer groups than entries whenever two via stations
                    // share an Id; e.g. Ids 100, 200, 100 give 2 groups for 3 entries and fail.
                    if (routeHeader.ViaStations.GroupBy(p => p.Id).Count() != routeHeader.ViaStations.Count)
                    {
                        res = false;
                        _errorSb.AppendLine("Перелік станцій, через які повинен проходити маршрут містить дублі.");
                    }
                }
                catch (Exception e)
                {
                    res = false;
                    _errorSb.AppendLine(String.Format("Помилка валідації маршрута:\t{0}", e.Message));
                }
            }
            else
            {
                res = false;
                _errorSb.AppendLine("Об'єкт маршрута не створений (null)");
            }

            return res;
        }

        /// <summary>
        /// The checks run in this order, and each result is folded into res with &amp;=, which
        /// always evaluates the call, so later checks still add messages after an earlier one
        /// fails.
        /// </summary>
        private bool ConsValidateAndFixImp(ConsLight cons)
        {
            bool res = true;

            try
            {
                if (cons != null)
                {
                    // Runs before any check so that the values validated below are the corrected
                    // ones.
                    cons.Dispatch.CorrectParameterValues();
                    res &= RouteHeaderConsValidateImp(cons.RouteHeader);
                    res &= ValidateSpeed(cons.Dispatch);
                    string validationRes;
                    // The dispatch reports its own problems through validationRes, which is added
                    // to the shared log as one entry.
                    res &= cons.Dispatch.ValidateAndFix(cons, out validationRes);
                    _errorSb.AppendLine(validationRes);
                    // The same RouteHeader object is passed here as a RouteHeaderLight and above
                    // as a RouteHeaderConsLight.
                    res &= RouteHeaderVerifyTypeFormation(cons.RouteHeader);
                    res &= DispatchVerifyIsComeback(cons.Dispatch, cons.RouteHeader, cons.WagonsSet);
                    res &= DispatchVerifyIsContSetWagon(cons.Dispatch, cons.WagonsSet);
                }
                else
                {
                    res = false;
                    _errorSb.AppendLine("Об'єкт перевезення не створенний (ConsCom is null)");
                }
            }
            catch (Exception e)
            {
                res = false;
                _errorSb.AppendLine(String.Format("Помилка валідації перевезення:\t{0}", e.Message));
            }
            return res;
        }

        /// <summary>
        /// Repeats the base checks of RouteHeaderValidateImp and adds rules for the supply and
        /// return stations, the station Id range and the tariff-length segments.
        /// </summary>
        private bool RouteHeaderConsValidateImp(RouteHeaderConsLight routeHeader)
        {
            bool res = true;
            if (routeHeader != null)
            {
                try
                {
                    if (routeHeader.StationFrom == null)
                    {
                        res = false;
                        _errorSb.AppendLine("Станція відправки не задана.");
                    }
                    if (routeHeader.StationTo == null)
                    {
                        res = false;
                        _errorSb.AppendLine("Станція призначення не задана.");
                    }
                    if (routeHeader.StationFrom.Id == routeHeader.StationTo.Id)
                    {
                        res = false;
                        _errorSb.AppendLine("Станції відправки та призначення співпадають.");
                    }
                    if (routeHeader.ViaStations.Contains(routeHeader.StationFrom))
                    {
                        res = false;
                        _errorSb.AppendLine("Перелік станцій, через які повинен проходити маршрут містить станцію відправки.");
                    }
                    if (routeHeader.ViaStations.Contains(routeHeader.StationTo))
                    {
                        res = false;
                        _errorSb.AppendLine("Перелік станцій, через які повинен проходити маршрут містить станцію призначення.");
                    }
                    if (routeHeader.ViaStations.GroupBy(p => p.Id).Count() != routeHeader.ViaStations.Count)
                    {
                        res = false;
                        _errorSb.AppendLine("Перелік станцій, через які повинен проходити маршрут містить дублі.");
                    }
                    
                    // A supply station with Id 0 skips this country check, so only a supply
                    // station with a nonzero Id must share the departure station's RwAdminId.
                    if (routeHeader.StationFromWagonsSupply != null && routeHeader.StationFromWagonsSupply.Id != 0 && routeHeader.StationFrom != null &&
                        routeHeader.StationFromWagonsSupply.RwAdminId != routeHeader.StationFrom.RwAdminId)
                    {
                        res = false;
                        _errorSb.AppendLine("Станція підсилки и станція відправлення повинні належати одній країні.");
                    }
                    // The return station has no Id-0 exemption: any non-null return station must
                    // share the departure station's RwAdminId.
                    if (routeHeader.StationToBack != null && routeHeader.StationFrom != null &&
                        routeHeader.StationToBack.RwAdminId != routeHeader.StationFrom.RwAdminId)
                    {
                        res = false;
                        _errorSb.AppendLine("Станція повернення и станція відправлення повинні належати одній країні.");
                    }
                    // This check has no Id-0 exemption either, so a supply station with Id 0 fails
                    // here only if the departure Id is also 0.
                    if (routeHeader.StationFromWagonsSupply != null && routeHeader.StationFrom != null &&
                        routeHeader.StationFromWagonsSupply.Id == routeHeader.StationFrom.Id)
                    {
                        res = false;
                        _errorSb.AppendLine("Станція підсилки и станція відправлення не повинні співпадати.");
                    }

                    // Valid Ids lie in 10000..999999 inclusive: 9999 and 1000000 fail, while 10000
                    // and 999999 pass.
                    if (routeHeader.StationFrom.Id < 10000 || routeHeader.StationFrom.Id > 999999)
                    {
                        res = false;
                        _errorSb.AppendLine("Станція відправки повинна бути в форматі ЄМР6");
                    }
                    if (routeHeader.StationTo.Id < 10000 || routeHeader.StationTo.Id > 999999)
                    {
                        res = false;
                        _errorSb.AppendLine("Станція призначення повинна бути в форматі ЄМР6");
                    }
                    // TrueForAll is true for an empty list, so a route without via stations
                    // passes; any number of out-of-range via Ids adds a single message.
                    if (!routeHeader.ViaStations.TrueForAll(x => !(x.Id < 10000 || x.Id > 999999)))
                    {
                        res = false;
                        _errorSb.AppendLine("Станція через повинна бути в форматі ЄМР6");
                    }

                    // Each segment can add up to three messages; a TariffLenght of 0 is accepted,
                    // and only negative values fail.
                    if (routeHeader.SegmentsTariffLenght.Count > 0)
                    {
                        foreach (var setting in routeHeader.SegmentsTariffLenght)
                        {
                            if (!ValidateTransportationKind(setting.TransportationKind))
                            {
                                res = false;
                                _errorSb.AppendLine(String.Format("Невідомий вид сполучення для сегменту (TransportationKind = {0}).", setting.TransportationKind));
                            }
                            if (!ValidatePostKind(setting.PostType))
                            {
                                res = false;
                                _errorSb.AppendLine(String.Format("Невідомий тип сполучення для сегменту (PostType = {0}).", setting.PostType));
                            }
                            if (setting.TariffLenght < 0)
                            {
                                res = false;
                                _errorSb.AppendLine(String.Format("Помилкова тарифна відстань для сегменту (TariffLenght = {0}).", setting.TariffLenght));
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    res = false;
                    _errorSb.AppendLine(String.Format("Помилка валідації маршрута:\t{0}", e.Message));
                }
            }
            else
            {
                res = false;
                _errorSb.AppendLine("Об'єкт маршруту не створений (null)");
            }
            return res;
        }

        private bool RouteHeaderVerifyTypeFormation(RouteHeaderLight routeHeader)
        {
            // Passes only when the value equals one of the members declared in FormationPlanEnum.
            bool res = Enum.IsDefined(typeof(FormationPlanEnum), routeHeader.TypeFormation.Value);
            if (!res)
            {
                _errorSb.AppendLine("TypeFormation містить недопустиме значення.");
            }
            return res;
        }

        //  Проверка корректности заполнения данных в зависимости от типа платежа "Возвращение"
        private bool DispatchVerifyIsComeback(DispatchLight disp, RouteHeaderConsLight routeHeader, List<WagonLight> wagons)
        {
            bool res = true;
            // These checks run only when IsComeback.Value is 2 and a return station is given; in
            // every other case the method returns true.
            if (disp.DispatchParameters.IsComeback.Value == 2 && routeHeader.StationToBack != null)
            {
                if (disp.DispatchBaseType == 1) //  Wagon
                {
                    // Additional wagons are never checked; the first non-additional wagon whose
                    // Ownership.Value is 0 is enough to fail.
                    var owa = wagons.FirstOrDefault(p => p.WagonAdditional == false && p.Ownership.Value == 0);
                    if (owa != null)
                    {
                        res = false;
                        _errorSb.AppendLine("Повернення вагонів загального парку.");
                        
                    }
                }
                else if (disp.DispatchBaseType == 2)  //  Container
                {
                    var condWagon = wagons.Where(q => q.WagonAdditional == false && q.Containers.Count > 0);
                    // One message is added for each offending wagon, so several wagons that hold a
                    // container with Ownership.Value 0 produce repeated lines.
                    foreach (var w in condWagon)
                    {
                        var cw = w.Containers.FirstOrDefault(p => p.Ownership.Value == 0);
                        if (cw != null)
                        {
                            res = false;
                            _errorSb.AppendLine("Повернення контейнерів загального парку.");
                        }
                    }
                }
            }
            return res;
        }

        //  Перевозка контейнеров комплектом на вагон
        private bool DispatchVerifyIsContSetWagon(DispatchLight disp, List<WagonLight> wagons)
        {
            bool res = true;
            if (disp.DispatchBaseType == 2)
            {
                if (disp.DispatchParameters.IsContSetWagon)
                {
                    // The combined flags select which attributes feed the comparison hash:
                    // container belonging, cargo real weight, container type and cargo type.
                    WagonsSetReasonEnum wagonReason = (WagonsSetReasonEnum.ContainerBelongingDiff | 
                                                        WagonsSetReasonEnum.CargoRealWeightDiff | 
                                                        WagonsSetReasonEnum.ContainerTypeDiff |
                                                        WagonsSetReasonEnum.CargoTypeDiff);
                    // A wagon with a single container has nothing to compare, so only wagons with
                    // more than one container are checked.
                    var condWagon = wagons.Where(q => q.WagonAdditional == false && q.Containers.Count > 1);
                    foreach (var w in condWagon)
                    {
                        int hash0 = w.Containers[0].GetCompaireHash(wagonReason);
                        // Compares every container's hash with the first container's hash; e.g.
                        // hashes 7, 7, 9 fail. Equal hashes are treated as equal containers.
                        bool allSame = w.Containers.All(p => p.GetCompaireHash(wagonReason) == hash0);
                        if (!allSame)
                        {
                            _errorSb.AppendLine("Контейнери різних типів в перевезенні комплектом на вагон.");
                            res = false;
                            // Stops at the first mixed wagon, so at most one message is added
                            // however many wagons differ.
                            break;
                        }
                    }
                }
            }
            return res;
        }

        /// <summary>
        /// Applies the same Enum.IsDefined rule as the TypeFormation check to
        /// DispatchParameters.Speed.Value.
        /// </summary>
        private bool ValidateSpeed(DispatchLight disp)
        {
            bool res = Enum.IsDefined(typeof(DispatchSpeedEnum), disp.DispatchParameters.Speed.Value);
            if (!res)
            {
                _errorSb.AppendLine("Speed містить недопустиме значення.");
            }
            return res;
        }

        /// <summary>
        /// Enum.IsDefined is true only for a value equal to a declared member, so an undeclared
        /// number cast into the enum fails.
        /// </summary>
        private bool ValidateTransportationKind(TransportationKindEnum value)
        {
            return Enum.IsDefined(typeof(TransportationKindEnum), value);
        }

        private bool ValidatePostKind(PostsTypeEnum value)
        {
            return Enum.IsDefined(typeof(PostsTypeEnum), value);
        }

        private UInt32 GetEnumFlags(Type enumType)
        {
            UInt32 res = 0;
            foreach (UInt32 value in Enum.GetValues(enumType))
            {
                res += value;
            }
            return res;
        }

        /// <summary>
        /// Shared by all checks and cleared only at the start of each public call.
        /// </summary>
        private readonly StringBuilder _errorSb = new StringBuilder();
    }
}
