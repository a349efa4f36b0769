/*
 * Validates and adjusts a wagon-load consignment. The constructor sets which input features are on
 * and which wagon purposes are allowed. ValidateAndFix then runs the wagon, cargo and special-rate
 * checks. Each check adds its messages to a shared StringBuilder, which ValidateAndFix returns as
 * the error string and then clears. The code also writes into the consignment: it resets the
 * locomotive's declared type and may zero two special-rate user fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;


namespace FenviTo
{
    class DispatchWagonLoadInner : DispatchLight
    {
        /// <summary>
        /// Set from GetType(), so a subclass instance stores the subclass's name here.
        /// </summary>
        private string _dispatchKey;
        /// <summary>
        /// Created on first use in ValidateAndFix and shared by every helper as the message sink.
        /// It is cleared at the end of each call so messages do not carry over.
        /// </summary>
        private StringBuilder _errorSb;

        public DispatchWagonLoadInner()
            : this(null)
        { }
        /// <summary>
        /// Passes parameters to the base and then sets the feature switches. AvailalblePurposes
        /// must be assigned before Purpose, because the Purpose setter masks the value with the
        /// current AvailalblePurposes.
        /// </summary>
        public DispatchWagonLoadInner(DispatchParametersLight parameters)
            : base(parameters)
        {
            this._dispatchKey = GetType().Name;

            ConsignorsRouteEnabled = true;
            AfterDeconcentrationEnabled = true;
            GroupedDispatchEnabled = true;
            ComebackEnabled = true;

            WagonsSupplyEnabled = true;
            ContSetWagonEnabled = false;
            EscortEnabled = true;
            WagonEquipmentEnabled = true;

            CargoInputEnabled = true;
            CargoWeightNeeded = true;
            CargoAlwaysSame = true;
            BoxAlwaysIdetical = true;

            WagonUsingEnabled = false;
            WagonCargoVisible = false;

            WagonSubstitutionEnabled = true;

            WagonUsing.AvailalblePurposes = PurposeWagonUsing.WithCargo;
            WagonUsing.Purpose = PurposeWagonUsing.WithCargo;
            WagonUsing.AdditionalAvailalblePurposes = PurposeWagonUsing.WithEscorts;

            // Replaces whatever comeback value the parameters held with an empty key and value 1.
            DispatchParameters.IsComeback = new KeyValuePair<string, int>("", 1);
        }

        public override DispatchTypeIdEnum DispatchTypeId => DispatchTypeIdEnum.WagonLoad;

        public override int DispatchBaseType => 1;

        /// <summary>
        /// The consignor's route takes priority over wagon count. With IsConsignorsRoute false,
        /// three wagons give WagonGroup and one gives WagonSingle; an empty list also gives
        /// WagonSingle, since 0 is not above 1.
        /// </summary>
        public override int GetDispatchCategory(List<WagonLight> wagons)
        {
            DispathCategoryContractsEnum cat = DispathCategoryContractsEnum.None;
            if (DispatchParameters.IsConsignorsRoute)
                cat = DispathCategoryContractsEnum.Route;
            else if (wagons.Count > 1)
                cat = DispathCategoryContractsEnum.WagonGroup;
            else
                cat = DispathCategoryContractsEnum.WagonSingle;

            return (int)cat;
        }

        /// <summary>
        /// Returns true only if all three checks pass. error holds every message from this call,
        /// one per line, or an empty string when there are none.
        /// </summary>
        internal override bool ValidateAndFix(ConsLight cons, out string error)
        {
            bool res = true;

            if (_errorSb == null)
                _errorSb = new StringBuilder();
            // The single & does not short-circuit, so all three checks run and report their
            // messages even after one has failed.
            res &= WagonsValidate(cons.WagonsSet) &
                    CargoValidate(cons.WagonsSet) &
                    ValidateSpecialRateAndFix(cons);

            // Keeps the existing key but forces the value to DispatchLocomotiveEnum.Default,
            // whatever the validation result.
            cons.Locomotive.DeclaredType = new KeyValuePair<string, int>(cons.Locomotive.DeclaredType.Key,
                                                                (int)DispatchLocomotiveEnum.Default);

            // Reading and then clearing the builder makes each call report only its own messages.
            error = _errorSb.ToString();
            _errorSb.Clear();

            return res;
        }

        /// <summary>
        /// An empty list fails with one message. Otherwise each wagon is compared with the first
        /// one; a mismatch in ownership, railway administration or rolling-stock type is reported
        /// once per kind. Containers and the per-wagon validators are reported for every wagon.
        /// </summary>
        private bool WagonsValidate(List<WagonLight> wagons)
        {
            bool res = true;
            if (wagons.Count > 0)
            {
                bool owRight = true;
                bool rwAdmRight = true;
                bool typeRst = true;

                int owValue = wagons[0].Ownership.Value;
                int rwAdminId = wagons[0].RwAdminId.Value;
                int rsTypeRst = wagons[0].RsType.RollingStockId;
                foreach (WagonLight wagon in wagons)
                {
                    if (owRight) 
                    {
                        if(wagon.Ownership.Value != owValue)
                        {
                            owRight = false;
                            res = false;
                            _errorSb.AppendLine("Перелік вагонів містить вагони що мають різну належність.");
                        }
                    }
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
                    // Reported for each wagon that carries containers, not just once.
                    if (wagon.Containers.Count > 0)
                    {
                        res = false;
                        _errorSb.AppendLine("В цьому перевезенні вагон не має містити контейнери.");
                    }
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
                // Needs at least two non-additional wagons. The first of them is the reference,
                // and only each wagon's first cargo ETSNG code is compared. Wagons with no cargo
                // are skipped, and the loop stops at the first mismatch, so the message appears
                // once.
                if (wagons.Where(x => !x.WagonAdditional).Count() > 1)
                {
                    WagonLight etalon = wagons.Where(x => !x.WagonAdditional).FirstOrDefault();
                    foreach (var wagon in wagons.Where(x => !x.WagonAdditional))
                    {
                        if (etalon != wagon)
                        {
                            if (etalon.Cargoes.Count > 0 && wagon.Cargoes.Count > 0 && etalon.Cargoes[0].EtsngCode != wagon.Cargoes[0].EtsngCode)
                            {
                                res = false;
                                _errorSb.AppendLine("В цьому перевезенні усі грузові вагони мають мати однаковий вантаж.");
                                break;
                            }
                        }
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
        /// The total-weight check runs once for the whole list. The flag array is shared by all
        /// wagons, so the per-cargo messages guarded by indices 1, 2 and 8 are added at most once
        /// per call.
        /// </summary>
        private bool CargoValidate(List<WagonLight> wagons)
        {
            bool res = true;
            bool[] mes = new bool[] { true, true, true, true, true,
                                     true, true, true, true };
            if (CargoInputEnabled)
            {
                if (CargoWeightNeeded && GetCargoTotalWeight(wagons) == 0)
                {
                    res = false;
                    _errorSb.AppendLine("Загальна вага вантажу дорівнює нулю.");
                }

                // Using res &= inside the lambda keeps validating the remaining wagons after one
                // fails.
                wagons.ForEach(p => res &= WagonCargoValidate(p, mes));
            }
            return res;
        }

        /// <summary>
        /// A wagon with no cargo or with more than one cargo fails, so the ForEach body runs only
        /// for a wagon with exactly one cargo. Weight and code failures clear their flag in mes, so
        /// they are reported once across all wagons. Oversize failures are reported for every
        /// cargo.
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
                    // A zero weight passes when IsCorrectZeroCargoWeight accepts it for this
                    // wagon.
                    if (mes[8] && CargoWeightNeeded && q.RealWeight == 0 && !box.IsCorrectZeroCargoWeight())
                    {
                        res = false;
                        mes[8] = false;
                        _errorSb.AppendLine("Вага вантажу дорівнює нулю.");
                    }

                    // Additional wagons are exempt from the cargo-code requirements.
                    if (CargoInputEnabled && !box.WagonAdditional)
                    {
                        if (mes[1] && q.EtsngCode == 0)
                        {
                            res = false;
                            mes[1] = false;
                            _errorSb.AppendLine("Не вказан код вантажу по ЄТСНВ.");
                        }

                        if (mes[2] && q.GngCode == 0)
                        {
                            res = false;
                            mes[2] = false;
                            _errorSb.AppendLine("Не вказан код вантажу по ГНВ.");
                        }
                    }

                    // The ETSNG code is added to the message so the failing cargo can be
                    // identified.
                    if (!ValidateOversize(q.Oversize, "вантажу, ЄТСНВ: " + q.EtsngCode))
                    {
                        res = false;
                    }

                });
            }

            return res;
        }

        /// <summary>
        /// A value of -1 passes with no message, and 0 fails. Any other value must be a declared
        /// PurposeWagonUsing member, so a combination of flags that is not declared as its own
        /// member fails Enum.IsDefined. It must then pass HasFlag against AvailalblePurposes for
        /// regular wagons, or against AdditionalAvailalblePurposes for additional ones.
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
        /// Bottom, side, top and extra must each lie between Item1 and Item2 of their limit pair,
        /// both inclusive. Checking stops at the first dimension out of range, and one message is
        /// added with addErrorMsg naming what was checked.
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
        /// For any sender value other than 61, the two user special-rate fields are set to 0 and
        /// the check passes. For 61, every wagon must have Ownership value 2; TrueForAll returns
        /// true on an empty list.
        /// </summary>
        private bool ValidateSpecialRateAndFix(ConsLight cons)
        {
            bool res = true;
            if (cons.SpecialRate.Sender.Value != 61)
            {
                cons.SpecialRate.UserRatePaymentUseWagon = 0;
                cons.SpecialRate.UserCoeffEmptyWagonMileage = 0;
            }
            else if (!cons.WagonsSet.TrueForAll(x => x.Ownership.Value == 2))
            {
                res = false;
                _errorSb.AppendLine("Для перевезення вагонами УЗ власність усіх вагонів має бути 'Орендований'");
            }
            return res;
        }


    }
}
