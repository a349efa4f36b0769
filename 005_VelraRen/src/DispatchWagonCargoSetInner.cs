/*
 * Validates and normalises a consignment for the wagon-cargo-set dispatch type, which accepts
 * exactly one wagon. The constructor turns off consignor routes, grouped dispatch, cargo
 * uniformity and substitution, and limits wagons to the WithCargo purpose. ValidateAndFix drives
 * the work: WagonsValidate and CargoValidate append messages to a shared StringBuilder. It then
 * zeroes two special-rate fields, forces the locomotive type to electric, returns the collected
 * text and clears the builder. TryValidateRoute is called on its own and accepts a route only when
 * every segment of its to, back and supply legs starts and ends at RwAdminId 22.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using static System.Net.WebRequestMethods;
using System.Diagnostics.Eventing.Reader;
using System.Reflection;

using System.ComponentModel.Design.Serialization;

namespace FenviTo
{
    /// <summary>
    /// Inherits from DispatchWagonLoadInner and changes only flags and purposes. The validators
    /// read inherited settings such as CargoInputEnabled, CargoWeightNeeded and the four oversize
    /// limit tuples, so changing them in the base changes what passes here.
    /// </summary>
    internal class DispatchWagonCargoSetInner : DispatchWagonLoadInner
    {

        private string _dispatchKey;
        /// <summary>
        /// Gathers every message of one ValidateAndFix call. It is created on first use and cleared
        /// at the end of each call, so text from an earlier call never leaks into the next result.
        /// </summary>
        private StringBuilder _errorSb;

        /// <summary>
        /// Passes null parameters through the private constructor, so the base class receives null.
        /// </summary>
        public DispatchWagonCargoSetInner() : this(null) { }

        private DispatchWagonCargoSetInner(DispatchParametersLight parameters) : base(parameters)
        {
            // GetType() returns the runtime type, so a subclass would store its own name here, not
            // this class's name.
            _dispatchKey = this.GetType().Name;
            ConsignorsRouteEnabled = false;
            GroupedDispatchEnabled = false;
            CargoAlwaysSame = false;
            WagonSubstitutionEnabled = false;

            RouteCalculationRequiredForValidation = true;

            // WithCargo is both the only allowed purpose and the default. The additional set is
            // Empty, so no extra purpose is offered for additional wagons.
            WagonUsing.AvailalblePurposes = PurposeWagonUsing.WithCargo;
            WagonUsing.Purpose = PurposeWagonUsing.WithCargo;
            WagonUsing.AdditionalAvailalblePurposes = PurposeWagonUsing.Empty;
        }

        public override DispatchTypeIdEnum DispatchTypeId { get { return DispatchTypeIdEnum.WagonCargoSet; } }

        public override bool TryValidateRoute(RouteConsLight route, out string errMsg)
        {
            // A null leg counts as passing. All returns true for an empty segment list, so a leg
            // with no segments passes too. A route with RouteTo segments 22→22 and 22→5 fails
            // because of the second segment.
            if ((route.RouteTo == null || route.RouteTo.RwAdminsSegments.All(x => (x.FirstStation.RwAdminId == 22 && x.LastStation.RwAdminId == 22))) &&
                (route.RouteBack == null || route.RouteBack.RwAdminsSegments.All(x => (x.FirstStation.RwAdminId == 22 && x.LastStation.RwAdminId == 22))) &&
                (route.RouteSupply == null || route.RouteSupply.RwAdminsSegments.All(x => (x.FirstStation.RwAdminId == 22 && x.LastStation.RwAdminId == 22))))
            {
                errMsg = null;
                return true;
            }
            else
            {
                // The message is returned only through errMsg; this method never touches _errorSb.
                errMsg = $"Current dispatch type requires that all stations are within Ukraine border";
                return false;
            }
        }

        internal override bool ValidateAndFix(ConsLight cons, out string error)
        {
            bool res = true;
            if( _errorSb == null)
            {
                _errorSb = new StringBuilder();
            }
            // The non-short-circuit & makes CargoValidate run even after WagonsValidate fails, so
            // both sets of messages end up in the error text.
            res &= WagonsValidate(cons.WagonsSet) & CargoValidate(cons.WagonsSet);

            // The fixes below run whatever res is, so a rejected consignment is still modified.
            ValidateSpecialRateAndFix(cons);

            // Keeps the existing key and replaces only the value with RwElectric.
            cons.Locomotive.DeclaredType = new KeyValuePair<string, int>(cons.Locomotive.DeclaredType.Key, (int)DispatchLocomotiveEnum.RwElectric);

            // The text is read before Clear, and the builder stays allocated for the next call.
            error = _errorSb.ToString();
            _errorSb.Clear();
            return res;
        }
        private bool WagonsValidate(List<WagonLight> wagons)
        {
            bool res = true;
            // Exactly one wagon is required. Two or more wagons give the single-wagon message,
            // zero gives the zero-count message, and in both cases the per-wagon checks are
            // skipped.
            if (wagons.Count == 1)
            {
                bool ownershipMes = true;
                bool rwAdminIdMes = true;
                bool rsTypeIdMes = true;

                // Reference values come from the first wagon; each wagon in the loop is compared
                // against them.
                int ownership = wagons[0].Ownership.Value;
                int rwAdminId = wagons[0].RwAdminId.Value;
                int rsTypeId = wagons[0].RsType.RollingStockId;

                foreach (WagonLight w in wagons)
                {
                    // Each flag turns false on the first mismatch, so each kind of mismatch is
                    // reported at most once.
                    if (ownershipMes)
                    {
                        if (w.Ownership.Value != ownership)
                        {
                            ownershipMes = false;
                            res = false;
                            _errorSb.AppendLine("Перелік вагонів містить вагони що мають різну належність.");
                        }
                    }
                    if (rwAdminIdMes)
                    {
                        if (w.RwAdminId.Value != rwAdminId)
                        {
                            rwAdminIdMes = false;
                            res = false;
                            _errorSb.AppendLine("Перелік вагонів містить вагони що приписані до різних залізничних адміністрацій.");
                        }
                    }
                    if (rsTypeIdMes)
                    {
                        if (w.RsType.RollingStockId != rsTypeId)
                        {
                            rsTypeIdMes = false;
                            res = false;
                            _errorSb.AppendLine("Перелік вагонів містить вагони ріних типів.");
                        }
                    }
                    // Any container on the wagon fails the check.
                    if (w.Containers.Count > 0)
                    {
                        res = false;
                        _errorSb.AppendLine("В цьому перевезенні вагон не має містити контейнери.");
                    }
                    // Additional wagons are not allowed in this dispatch type.
                    if (w.WagonAdditional)
                    {
                        res = false;
                        _errorSb.AppendLine("В цьому перевезенні не підтримуються додаткові вагони.");
                    }
                    // Each helper appends its own message, so every failing check is reported, not
                    // just the first.
                    if (!ValidatePurposeWagonUsing(w)) { res = false; }
                    if (!ValidateSubstitution(w)) { res = false; }
                    if (!ValidateOwnership(w)) { res = false; }
                    // Wagon and equipment oversize use the same limits; only the message suffix
                    // tells them apart.
                    if (!ValidateOversize(w.WagonOversize, "вагона")) { res = false; }
                    if (!ValidateOversize(w.EquipOversize, "обладнання вагона")) { res = false; }
                }
            }
            else if (wagons.Count > 1)
            {
                res = false;
                _errorSb.AppendLine("Для збірного перевезення має бути тільки один вагон.");
            }
            else
            {
                res = false;
                _errorSb.AppendLine("Кількість вагонів дорівнює нулю.");
            }
            return res;
        }
        private bool CargoValidate(List<WagonLight> wagons)
        {
            bool res = true;
            // The flags are shared by all wagons in the call, so each per-cargo message appears at
            // most once per ValidateAndFix. This class uses indexes 1, 2 and 8.
            bool[] mes = new bool[9] { true, true, true, true, true, true, true, true, true };
            if (CargoInputEnabled)
            {
                // The total comes from the inherited GetCargoTotalWeight; a zero total gives one
                // message in addition to any per-cargo zero-weight message.
                if (CargoWeightNeeded && GetCargoTotalWeight(wagons) == 0)
                {
                    res = false;
                    _errorSb.AppendLine("Загальна вага вантажу дорівнює нулю.");
                }
                // res &= inside the lambda still calls WagonCargoValidate for every wagon, so each
                // one's messages are collected.
                wagons.ForEach(p => { res &= WagonCargoValidate(p, mes); });
            }
            return res;
        }
        private bool WagonCargoValidate(WagonLight box, bool[] mes)
        {
            bool res = true;
            // An empty cargo list is not gated by mes, so each empty wagon adds its own message.
            if (box.Cargoes.Count == 0)
            {
                res = false;
                _errorSb.AppendLine("Вагон не містить вантаж.");
            }
            else
            {
                box.Cargoes.ForEach(q =>
                {
                    // A zero weight is allowed when the wagon's IsCorrectZeroCargoWeight returns
                    // true.
                    if (mes[8] && CargoWeightNeeded && (q.RealWeight == 0) && !box.IsCorrectZeroCargoWeight())
                    {
                        res = false;
                        mes[8] = false;
                        _errorSb.AppendLine("Вага вантажу дорівнює нулю.");
                    }
                    if (CargoInputEnabled)
                    {
                        if (mes[1] && (q.EtsngCode == 0))
                        {
                            res = false;
                            mes[1] = false;
                            _errorSb.AppendLine("Не вказан код вантажу по ЄТСНВ.");
                        }
                        if (mes[2] && (q.GngCode == 0))
                        {
                            res = false;
                            mes[2] = false;
                            _errorSb.AppendLine("Не вказан код вантажу по ГНВ.");
                        }
                    }
                    // These resets run on every cargo whatever the checks found, so bulk,
                    // precooling, perishable and oversize settings are always cleared for this
                    // dispatch type.
                    q.CargoBulk = false;
                    q.CargoPreсooling = false;
                    q.CargoPerishable = false;
                    q.Oversize.RemoveOversize();
                });
            }
            
            return res;
        }

        private bool ValidatePurposeWagonUsing(WagonLight wagon)
        {
            // -1 is accepted with no checks and 0 is rejected. Any other value must be a declared
            // PurposeWagonUsing member, and Enum.IsDefined returns false for a combination of
            // flags that no single member declares. Next, every bit of the value must be present
            // in AvailalblePurposes for HasFlag to pass. Additional wagons skip that last check
            // here, but WagonsValidate already rejects them.
            bool _ok = false;
            if (wagon.PurposeWagonUsing.Value != -1)
            {
                if (wagon.PurposeWagonUsing.Value == 0)
                {
                    _errorSb.AppendLine("PurposeWagonUsing містить неприпустимі флаги для данної перевезення.");
                    return _ok;
                }
                else
                {
                    _ok = Enum.IsDefined(typeof(PurposeWagonUsing), wagon.PurposeWagonUsing.Value);
                    if (!_ok)
                    {
                        _errorSb.AppendLine("PurposeWagonUsing містить неприпустимі флаги для данної перевезення.");
                    }
                    else if (!wagon.WagonAdditional)
                    {
                        if (!WagonUsing.AvailalblePurposes.HasFlag((PurposeWagonUsing)wagon.PurposeWagonUsing.Value))
                        {
                            _ok = false;
                            _errorSb.AppendLine($"Вагон в цьому перевезенні не підтримує признчаення (PurposeWagonUsing) {wagon.PurposeWagonUsing.Value}.");
                        }
                    }
                }
            }
            else
            {
                _ok = true;
            }

            return _ok;
        }
        private bool ValidateSubstitution(WagonLight wagon)
        {
            // Values outside the declared SubstitutionEnum members fail.
            bool _ok = Enum.IsDefined(typeof(SubstitutionEnum), wagon.Substitution.Value);
            if (!_ok)
            {
                _errorSb.AppendLine("Substitution містить недопустиме значення.");
            }
            return _ok;
        }
        private bool ValidateOwnership(WagonLight wagon)
        {
            // The value must be a declared OwnershipTypeEnum member. This is separate from the
            // same-ownership check in WagonsValidate.
            bool _ok = Enum.IsDefined(typeof(OwnershipTypeEnum), wagon.Ownership.Value);
            if (!_ok)
            {
                _errorSb.AppendLine("Ownership містить недопустиме значення.");
            }
            return _ok;
        }
        /// <summary>
        /// Bounds are inclusive: Item1 is the minimum and Item2 the maximum. The else-if chain
        /// stops at the first dimension out of range, so one object gets at most one message. With
        /// bottom limits (0, 6), Bottom 7 fails and Side is never checked.
        /// </summary>
        private bool ValidateOversize(OversizeLight oversize, string addErrorMsg = "")
        {
            bool _ok = true;
            if (oversize.Bottom < _bottomOversizeLimits.Item1 || oversize.Bottom > _bottomOversizeLimits.Item2)
            {
                _ok = false;
            }
            else if (oversize.Side < _sizeOversizeLimits.Item1 || oversize.Side > _sizeOversizeLimits.Item2)
            {
                _ok = false;
            }
            else if (oversize.Top < _topOversizeLimits.Item1 || oversize.Top > _topOversizeLimits.Item2)
            {
                _ok = false;
            }
            else if (oversize.Extra < _extraOversizeLimits.Item1 || oversize.Extra > _extraOversizeLimits.Item2)
            {
                _ok = false;
            }
            if (!_ok)
            {
                _errorSb.AppendLine("Помилкове значення негаритності " + addErrorMsg);
            }
            return _ok;
        }
        /// <summary>
        /// Nothing is validated here: both user-supplied values are overwritten with 0
        /// unconditionally.
        /// </summary>
        private void ValidateSpecialRateAndFix(ConsLight cons)
        {
            cons.SpecialRate.UserRatePaymentUseWagon = 0;
            cons.SpecialRate.UserCoeffEmptyWagonMileage = 0;
        }
    }
}
