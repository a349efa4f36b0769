/*
 * Validates and normalises a consignment for empty-wagon dispatch, where cargo entries must carry
 * zero real weight. The constructor turns off comeback, wagon supply, required cargo weight and
 * substitution. It offers six purposes (loading, unloading, two repair kinds, scrap metal and new
 * wagon) with ForLoading as the default, and resets comeback to None. GetCargoTotalWeight is
 * overridden to report 0. ValidateAndFix runs the wagon and cargo checks into a shared
 * StringBuilder, zeroes two special-rate fields, forces the locomotive type to electric, then
 * returns the collected text and clears the builder.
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
    internal class DispatchWagonEmptyInner : DispatchWagonLoadInner
    {
        private string _dispatchKey;
        /// <summary>
        /// Created on first use in ValidateAndFix and cleared after each call, so messages never
        /// carry over between consignments.
        /// </summary>
        private StringBuilder _errorSb;

        /// <summary>
        /// Routes through the private constructor with null parameters.
        /// </summary>
        public DispatchWagonEmptyInner() : this(null) { }

        private DispatchWagonEmptyInner(DispatchParametersLight parameters) : base(parameters)
        {
            _dispatchKey = this.GetType().Name;
            
            ComebackEnabled = false;
            WagonsSupplyEnabled = false;

            CargoWeightNeeded = false;

            WagonCargoVisible = true;
            
            WagonUsingEnabled = true;
            WagonSubstitutionEnabled = false;

            // Main wagons may take any one of these purposes; the default is ForLoading.
            WagonUsing.AvailalblePurposes = PurposeWagonUsing.ForLoading | PurposeWagonUsing.FromUnloading | PurposeWagonUsing.ForRepaire | PurposeWagonUsing.ForRepairePlan | PurposeWagonUsing.ForScrapMetal | PurposeWagonUsing.NewWagon;
            WagonUsing.Purpose = PurposeWagonUsing.ForLoading;

            // Overwrites the comeback value from the parameters, in line with ComebackEnabled
            // being false.
            DispatchParameters.IsComeback = new KeyValuePair<string, int>("", (int)DispatchComeBackEnum.None);
        }

        public override DispatchTypeIdEnum DispatchTypeId { get { return DispatchTypeIdEnum.WagonEmpty; } }
        /// <summary>
        /// Ignores the wagons and returns 0, so any caller of this override sees no cargo weight.
        /// </summary>
        public override double GetCargoTotalWeight(List<WagonLight> wagons)
        {
            return 0;
        }

        internal override bool ValidateAndFix(ConsLight cons, out string error)
        {
            bool res = true;
            if (_errorSb == null)
            {
                _errorSb = new StringBuilder();
            }
            // The non-short-circuit & runs CargoValidate even when WagonsValidate fails, so all
            // messages are gathered.
            res &= WagonsValidate(cons.WagonsSet) & CargoValidate(cons.WagonsSet);

            ValidateSpecialRateAndFix(cons);

            // Keeps the existing key and sets the value to RwElectric, whatever was declared and
            // whether or not validation passed.
            cons.Locomotive.DeclaredType = new KeyValuePair<string, int>(cons.Locomotive.DeclaredType.Key, (int)DispatchLocomotiveEnum.RwElectric);

            error = _errorSb.ToString();
            _errorSb.Clear();
            return res;
        }
        private bool WagonsValidate(List<WagonLight> wagons)
        {
            bool res = true;
            // Any non-empty list is accepted. An empty list gives only the zero-count message.
            if (wagons.Count > 0)
            {
                bool ownershipMes = true;
                bool rwAdminIdMes = true;
                bool rsTypeIdMes = true;

                // The first wagon sets the reference values; the flags below keep each mismatch
                // message to one per call.
                int ownership = wagons[0].Ownership.Value;
                int rwAdminId = wagons[0].RwAdminId.Value;
                int rsTypeId = wagons[0].RsType.RollingStockId;

                foreach (WagonLight w in wagons)
                {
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
                    if (w.Containers.Count > 0)
                    {
                        res = false;
                        _errorSb.AppendLine("В цьому перевезенні вагон не має містити контейнери.");
                    }
                    // Any non-zero escort count fails, reported once per such wagon.
                    if (w.EscortCount != 0)
                    {
                        res = false;
                        _errorSb.AppendLine("Перевезення не підтримує провідників.");
                    }
                    // Each helper adds its own message on failure, and the loop continues.
                    if (!ValidatePurposeWagonUsing(w)) { res = false; }
                    if (!ValidateSubstitution(w)) { res = false; }
                    if (!ValidateOwnership(w)) { res = false; }
                    if (!ValidateOversize(w.WagonOversize, "вагона")) { res = false; }
                    if (!ValidateOversize(w.EquipOversize, "обладнання вагона")) { res = false; }
                }

                // Non-additional wagons must share the first cargo's ETSNG code. Wagons without
                // cargo are skipped, and the first mismatch adds one message and stops.
                if (wagons.Where(x=>x.WagonAdditional==false).Count()>1)
                {
                    WagonLight w0 = wagons.Where(x => x.WagonAdditional == false).FirstOrDefault();
                    foreach (WagonLight w in wagons.Where(x => x.WagonAdditional == false))
                    {   
                        if(w0 != w)
                        {
                            if(w0.Cargoes.Count > 0 && w.Cargoes.Count > 0)
                            {
                                if (w0.Cargoes[0].EtsngCode != w.Cargoes[0].EtsngCode)
                                {
                                    res = false;
                                    _errorSb.AppendLine("В цьому перевезенні усі грузові вагони мають мати однаковий вантаж.");
                                    break;
                                }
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
        private bool CargoValidate(List<WagonLight> wagons)
        {
            bool res = true;
            // Indexes 1 and 2 limit the missing-code messages to one each per call.
            bool[] mes = new bool[9] { true, true, true, true, true, true, true, true, true };
            // Unlike the weighted types, this check is not gated by CargoInputEnabled, so every
            // wagon is always examined.
            wagons.ForEach(p => { res &= WagonCargoValidate(p, mes); });
            return res;
        }
        private bool WagonCargoValidate(WagonLight box, bool[] mes)
        {
            bool res = true;
            // Each wagon needs exactly one cargo entry. Zero and two-or-more give separate
            // messages.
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

            // Runs even when there are two or more cargoes, so each of them still gets the weight,
            // code and oversize handling.
            box.Cargoes.ForEach(q =>
                {
                    // Not gated by mes: every cargo with non-zero weight adds a message. Two
                    // cargoes weighing 5 and 0 give the more-than-one message plus one weight
                    // message.
                    if (q.RealWeight != 0)
                    {
                        res = false;
                        _errorSb.AppendLine("Вага вантажу не нуль.");
                    }

                    // Codes are required only on main wagons, and only when the inherited
                    // CargoInputEnabled is true.
                    if (CargoInputEnabled && !box.WagonAdditional)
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

                    // Cargo oversize is cleared, not reported, so oversize never causes a failure
                    // at the cargo level.
                    if (q.Oversize.IsOversized())
                    {
                        q.Oversize.RemoveOversize();
                    }

                });
            
            return res;
        }

        private bool ValidatePurposeWagonUsing(WagonLight wagon)
        {
            bool _ok = false;
            // -1 passes unchecked and 0 is rejected. Other values must be a declared member, since
            // Enum.IsDefined fails for undeclared combinations. Main wagons are checked against
            // AvailalblePurposes and additional wagons against AdditionalAvailalblePurposes, which
            // this constructor leaves at its inherited value.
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
                        // HasFlag needs every bit of the wagon's purpose in the allowed set.
                        // ForRepaire on a main wagon passes because it is one of the six.
                        if (!WagonUsing.AvailalblePurposes.HasFlag((PurposeWagonUsing)wagon.PurposeWagonUsing.Value))
                        {
                            _ok = false;
                            _errorSb.AppendLine($"Вагон в цьому перевезенні не підтримує признчаення (PurposeWagonUsing) {wagon.PurposeWagonUsing.Value}.");
                        }
                    }
                    else if (!WagonUsing.AdditionalAvailalblePurposes.HasFlag((PurposeWagonUsing)wagon.PurposeWagonUsing.Value))
                    {
                        // Additional wagons get their own message naming the rejected value.
                        _ok = false;
                        _errorSb.AppendLine($"Додатковий вагон в цьому перевезенні не підтримує признчаення (PurposeWagonUsing) {wagon.PurposeWagonUsing.Value}.");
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
            // Values outside the declared SubstitutionEnum members fail, even though substitution
            // is disabled for this type.
            bool _ok = Enum.IsDefined(typeof(SubstitutionEnum), wagon.Substitution.Value);
            if (!_ok)
            {
                _errorSb.AppendLine("Substitution містить неприпустиме значення.");
            }
            return _ok;
        }
        private bool ValidateOwnership(WagonLight wagon)
        {
            bool _ok = Enum.IsDefined(typeof(OwnershipTypeEnum), wagon.Ownership.Value);
            if (!_ok)
            {
                _errorSb.AppendLine("Ownership містить неприпустиме значення.");
            }
            return _ok;
        }
        /// <summary>
        /// Inclusive bounds checked in order bottom, side, top, extra. The first failure ends the
        /// chain, giving one message per wagon or equipment object.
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
        /// Both user values are set to 0 with no check of what they held.
        /// </summary>
        private void ValidateSpecialRateAndFix(ConsLight cons)
        {
            cons.SpecialRate.UserRatePaymentUseWagon = 0;
            cons.SpecialRate.UserCoeffEmptyWagonMileage = 0;
        }
    }
}
