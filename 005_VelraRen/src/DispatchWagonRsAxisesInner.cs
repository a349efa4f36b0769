/*
 * A variant of the wagon-load validation, built on DispatchWagonLoadInner but with its own
 * ValidateAndFix and its own private helpers, error builder and key. The constructor lets the base
 * set its switches first and then overrides some of them, so switches not assigned here keep the
 * base values. The cargo rules are inverted: cargo codes must be zero, and equipment and cargo
 * oversize go through RemoveOversize. The special-rate step only clears two fields and never fails
 * the result.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace FenviTo
{
    class DispatchWagonRsAxisesInner : DispatchWagonLoadInner
    {
        /// <summary>
        /// Separate from the base field of the same name, because private fields are not shared.
        /// </summary>
        private string _dispatchKey;
        /// <summary>
        /// This class's own message sink; the base class's private methods write to the base
        /// builder, not to this one.
        /// </summary>
        private StringBuilder _errorSb;

        public DispatchWagonRsAxisesInner()
            : this(null)
        { }

        /// <summary>
        /// Accepts ETSNG codes from 421000 up to and including 423999.
        /// </summary>
        private Predicate<int> _filterEtsngCargo = (int code) => { return (421000 <= code && code < 424000); };
        /// <summary>
        /// Accepts GNG codes from 86000000 to 86069999, or from 99200000 to 99299999.
        /// </summary>
        private Predicate<int> _filterGngCargo = (int code) => { return (86000000 <= code && code < 86070000) || (99200000 <= code && code < 99300000); };

        /// <summary>
        /// Switches not assigned here, such as ContSetWagonEnabled, WagonEquipmentEnabled,
        /// CargoAlwaysSame and BoxAlwaysIdetical, keep the values the base constructor set.
        /// </summary>
        public DispatchWagonRsAxisesInner(DispatchParametersLight parameters)
            : base(parameters)
        {
            this._dispatchKey = GetType().Name;

            ConsignorsRouteEnabled = true;
            AfterDeconcentrationEnabled = false;
            GroupedDispatchEnabled = true;
            ComebackEnabled = false;

            WagonsSupplyEnabled = false;
            EscortEnabled = true;

            CargoInputEnabled = true;
            CargoWeightNeeded = false;

            WagonUsingEnabled = true;
            WagonCargoVisible = false;

            WagonSubstitutionEnabled = false;

            // Assigned before Purpose so that the Purpose setter masks ForRepairePlan with this
            // set, not with the WithCargo mask left by the base constructor.
            WagonUsing.AvailalblePurposes = PurposeWagonUsing.FromUnloading | PurposeWagonUsing.ForRepaire | PurposeWagonUsing.ForRepairePlan |
                                            PurposeWagonUsing.ForScrapMetal | PurposeWagonUsing.NewWagon | PurposeWagonUsing.CargoRsAxises | PurposeWagonUsing.Other;
            WagonUsing.Purpose = PurposeWagonUsing.ForRepairePlan;
            WagonUsing.AdditionalAvailalblePurposes = PurposeWagonUsing.WithEscorts;

            // Overwrites the value 1 set by the base constructor with 0.
            DispatchParameters.IsComeback = new KeyValuePair<string, int>("", 0);
        }

        public override DispatchTypeIdEnum DispatchTypeId => DispatchTypeIdEnum.WagonRsAxises;


        /// <summary>
        /// Returns CarriageRsAxises whatever the wagon list holds, including an empty list.
        /// </summary>
        public override int GetDispatchCategory(List<WagonLight> wagons)
        {
            return (int)DispathCategoryContractsEnum.CarriageRsAxises;
        }

        /// <summary>
        /// The special-rate step is called separately and does not affect res. The result depends
        /// only on the wagon and cargo checks, joined with a non-short-circuit &amp; so that both
        /// report their messages.
        /// </summary>
        internal override bool ValidateAndFix(ConsLight cons, out string error)
        {
            bool res = true;

            if (_errorSb == null)
                _errorSb = new StringBuilder();
            res &= WagonsValidate(cons.WagonsSet) &
                    CargoValidate(cons.WagonsSet);
            ValidateSpecialRateAndFix(cons);

            cons.Locomotive.DeclaredType = new KeyValuePair<string, int>(cons.Locomotive.DeclaredType.Key,
                                                                (int)DispatchLocomotiveEnum.Default);

            error = _errorSb.ToString();
            _errorSb.Clear();

            return res;
        }

        /// <summary>
        /// Like the base check, but without the ownership-uniformity test and without comparing
        /// cargo codes between wagons. Administration and rolling-stock type mismatches against the
        /// first wagon are each reported once.
        /// </summary>
        private bool WagonsValidate(List<WagonLight> wagons)
        {
            bool res = true;
            if (wagons.Count > 0)
            {
                bool rwAdmRight = true;
                bool typeRst = true;

                int owValue = wagons[0].Ownership.Value;
                int rwAdminId = wagons[0].RwAdminId.Value;
                int rsTypeRst = wagons[0].RsType.RollingStockId;

                foreach (WagonLight wagon in wagons)
                {
                    if (rwAdmRight)
                    {
                        if (wagon.RwAdminId.Value != rwAdminId)
                        {
                            rwAdmRight = false;
                            res = false;
                            _errorSb.AppendLine("Перелік вагонів містить вагони що приписані до різних залізничних адміністрацій.");
                        }
                    }
                    if (typeRst && wagon.RsType.RollingStockId != rsTypeRst)
                    {
                        typeRst = false;
                        res = false;
                        _errorSb.AppendLine("Перелік вагонів містить вагони ріних типів.");
                    }
                    if (wagon.Containers.Count > 0)
                    {
                        res = false;
                        _errorSb.AppendLine("В цьому перевезенні вагон не має містити контейнери.");
                    }

                    // Runs before the equipment oversize is validated below, so that check sees
                    // the values left by RemoveOversize.
                    wagon.EquipOversize.RemoveOversize();

                    if (!ValidatePurposeWagonUsing(wagon))
                    {
                        res = false;
                    }
                    if (!ValidateSubstitution(wagon))
                    {
                        res = false;
                    }
                    if (!ValidateOwnership(wagon))
                    {
                        res = false;
                    }
                    if (!ValidateOversize(wagon.WagonOversize, "вагона"))
                    {
                        res = false;
                    }
                    if (!ValidateOversize(wagon.EquipOversize, "обладнання вагона"))
                    {
                        res = false;
                    }
                }
            }
            else
            {
                res = false;
                _errorSb.AppendLine("Кількість вагонів дорівнює нулю.");
            }
            return res;
        }

        /// <summary>
        /// There is no total-weight check here. The shared flag array again limits the weight and
        /// code messages to one each per call.
        /// </summary>
        private bool CargoValidate(List<WagonLight> wagons)
        {
            bool res = true;
            bool[] mes = new bool[] { true, true, true, true, true,
                                     true, true, true, true };
            if (CargoInputEnabled)
            {
                wagons.ForEach(p => res &= WagonCargoValidate(p, mes));
            }
            return res;
        }

        /// <summary>
        /// As in the base, only a wagon with exactly one cargo has its cargo checked. A non-zero
        /// weight is reported only when CargoWeightNeeded is on, which this constructor turns off.
        /// Non-additional wagons must have both the ETSNG and GNG codes at 0.
        /// </summary>
        private bool WagonCargoValidate(WagonLight box, bool[] mes)
        {
            bool res = true;

            if (box.Cargoes.Count == 0)
            {
                res = false;
                _errorSb.AppendLine("Вагон не містить вантаж.");
            }
            if (box.Cargoes.Count > 1)
            {
                res = false;
                _errorSb.AppendLine("Вагон містить два чи більше вантажів.");
            }
            else
            {
                box.Cargoes.ForEach(q =>
                {
                    if (mes[8] && CargoWeightNeeded && q.RealWeight != 0 && !box.IsCorrectZeroCargoWeight())
                    {
                        res = false;
                        mes[8] = false;
                        _errorSb.AppendLine("Вага вантажу не дорівнює нулю.");
                    }

                    if (CargoInputEnabled && !box.WagonAdditional)
                    {
                        if (mes[1] && q.EtsngCode != 0)
                        {
                            res = false;
                            mes[1] = false;
                            _errorSb.AppendLine("Вказан код вантажу по ЄТСНВ.");
                        }

                        if (mes[2] && q.GngCode != 0)
                        {
                            res = false;
                            mes[2] = false;
                            _errorSb.AppendLine("Вказан код вантажу по ГНВ.");
                        }
                    }

                    // The cargo oversize is not validated; it is passed to RemoveOversize for the
                    // single cargo, whatever the earlier checks found.
                    q.Oversize.RemoveOversize();

                });
            }

            return res;
        }

        /// <summary>
        /// Same rules as the base: -1 passes, 0 and undeclared values fail, and a valid value must
        /// be covered by the seven purposes set in the constructor or, for an additional wagon, by
        /// WithEscorts.
        /// </summary>
        private bool ValidatePurposeWagonUsing(WagonLight wagon)
        {
            bool res = false;
            if (wagon.PurposeWagonUsing.Value != -1)
            {
                if (wagon.PurposeWagonUsing.Value != 0)
                {
                    res = Enum.IsDefined(typeof(PurposeWagonUsing), wagon.PurposeWagonUsing.Value);
                    if (!res)
                        _errorSb.AppendLine("PurposeWagonUsing містить неприпустимі флаги для данної перевезення.");
                    else if (!wagon.WagonAdditional)
                    {
                        if (!WagonUsing.AvailalblePurposes.HasFlag((PurposeWagonUsing)wagon.PurposeWagonUsing.Value))
                        {
                            res = false;
                            _errorSb.AppendLine($"Вагон в цьому перевезенні не підтримує признчаення (PurposeWagonUsing) {wagon.PurposeWagonUsing.Value}.");
                        }
                    }
                    else
                    {
                        if (!WagonUsing.AdditionalAvailalblePurposes.HasFlag((PurposeWagonUsing)wagon.PurposeWagonUsing.Value))
                        {
                            res = false;
                            _errorSb.AppendLine($"Додатковий вагон в цьому перевезенні не підтримує признчаення (PurposeWagonUsing) {wagon.PurposeWagonUsing.Value}.");
                        }
                    }
                }
                else
                {
                    res = false;
                    _errorSb.AppendLine("PurposeWagonUsing містить неприпустимі флаги для данної перевезення.");
                }
            }
            else
                res = true;
            return res;
        }

        private bool ValidateSubstitution(WagonLight wagon)
        {
            bool res = Enum.IsDefined(typeof(SubstitutionEnum), wagon.Substitution.Value);
            if (!res) _errorSb.AppendLine("Substitution містить недопустиме значення.");
            return res;
        }

        private bool ValidateOwnership(WagonLight wagon)
        {
            bool res = Enum.IsDefined(typeof(OwnershipTypeEnum), wagon.Ownership.Value);
            if (!res) _errorSb.AppendLine("Ownership містить недопустиме значення.");
            return res;
        }

        /// <summary>
        /// Each dimension must lie between Item1 and Item2 inclusive. The first failing dimension
        /// ends the check, and one message is added with addErrorMsg.
        /// </summary>
        private bool ValidateOversize(OversizeLight oversize, string addErrorMsg = "")
        {
            bool res = true;
            if (oversize.Bottom < _bottomOversizeLimits.Item1 || oversize.Bottom > _bottomOversizeLimits.Item2)
            {
                res = false;
            }
            else if (oversize.Side < _sizeOversizeLimits.Item1 || oversize.Side > _sizeOversizeLimits.Item2)
            {
                res = false;
            }
            else if (oversize.Top < _topOversizeLimits.Item1 || oversize.Top > _topOversizeLimits.Item2)
            {
                res = false;
            }
            else if (oversize.Extra < _extraOversizeLimits.Item1 || oversize.Extra > _extraOversizeLimits.Item2)
            {
                res = false;
            }

            if (!res) _errorSb.AppendLine("Помилкове значення негаритності " + addErrorMsg);

            return res;
        }

        /// <summary>
        /// Always zeroes both user special-rate fields, with no sender check and no error.
        /// </summary>
        private void ValidateSpecialRateAndFix(ConsLight cons)
        {
            cons.SpecialRate.UserRatePaymentUseWagon = 0;
            cons.SpecialRate.UserCoeffEmptyWagonMileage = 0;
        }


    }
}
