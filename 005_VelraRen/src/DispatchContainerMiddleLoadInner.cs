/*
 * Defines internal container carriage on the "loaded" connection. Its constructor sets the
 * capability flags and wagon-use purposes, and its overrides report the type, base type, formation
 * plan, category and total cargo weight. ValidateAndFix runs the wagon checks and the
 * per-container cargo checks, then resets the special rates and the locomotive type. It collects
 * messages in a private builder, returns them as one string and empties the builder. Each
 * container must hold exactly one cargo with a non-zero real weight. A subclass constructor runs
 * after this one and can change individual settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace FenviTo
{
    /// <summary>
    /// Внутрішні контейнерні перевезення на сполучення "Ідуть навантажені"
    /// </summary>
    internal class DispatchContainerMiddleLoadInner : DispatchLight
    {
        /// <summary>
        /// Runtime type name, so it holds the subclass's name when a subclass is constructed.
        /// </summary>
        string _dispatchKey;
        /// <summary>
        /// Message builder for one ValidateAndFix call. It is private, so a subclass that declares
        /// its own builder writes into that one instead.
        /// </summary>
        private StringBuilder _errorSb;

        /// <summary>
        /// Конструктор
        /// </summary>
        public DispatchContainerMiddleLoadInner() : this(null) { }
        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="parameters">Загальні параметри</param>
        public DispatchContainerMiddleLoadInner(DispatchParametersLight parameters) : base(parameters)
        {
            _dispatchKey = GetType().Name;
            // Of these settings, this class's validation reads CargoInputEnabled and the three
            // WagonUsing purposes. A subclass constructor runs after this body and may overwrite
            // any of them.
            ConsignorsRouteEnabled = true;
            AfterDeconcentrationEnabled = false;
            GroupedDispatchEnabled = true;
            ComebackEnabled = true;
            WagonsSupplyEnabled = true;
            ContSetWagonEnabled = true;
            EscortEnabled = false;
            WagonEquipmentEnabled = false;
            CargoInputEnabled = true;
            CargoAlwaysSame = false;
            CargoWeightNeeded = true;
            BoxAlwaysIdetical = true;
            WagonCargoVisible = false;
            WagonUsingEnabled = false;
            WagonSubstitutionEnabled = false;
            // Ordinary wagons may use only WithContainers, and additional wagons are checked
            // against Empty. ValidatePurposeWagonUsing compares wagon values with these through
            // HasFlag.
            WagonUsing.AvailalblePurposes = PurposeWagonUsing.WithContainers;
            WagonUsing.Purpose = PurposeWagonUsing.WithContainers;
            WagonUsing.AdditionalAvailalblePurposes = PurposeWagonUsing.Empty;

            // Sets comeback to All with an empty key, after base(parameters) has run.
            DispatchParameters.IsComeback = new KeyValuePair<string, int>("", (int)DispatchComeBackEnum.All);
        }

        /// <summary>
        /// Ідентифікатор типу перевезення
        /// </summary>
        public override DispatchTypeIdEnum DispatchTypeId
        {
            get { return DispatchTypeIdEnum.ContainerMiddleLoad; }
        }

        ///<summary>
        /// Базовий тип перевезення
        /// </summary>
        public override int DispatchBaseType { get { return (int)DispatchBaseTypeEnum.Containerload; } }

        /// <summary>
        /// Категорія перевезення (обільний, маршрут,...)
        /// </summary>
        /// <param name="wagons">Список вагонів</param>
        /// <returns>Категорія перевезення</returns>
        public override int GetDispatchCategory(List<WagonLight> wagons)
        {
            // Consignor's route takes precedence. Otherwise only the first wagon is inspected: two
            // or more containers give ContainerGroupe, and one container gives ContainerEmpty or
            // ContainerFull depending on whether its total cargo weight is zero. No wagons, or no
            // containers on the first wagon, give None.
            var res = DispathCategoryContractsEnum.None;

            if (DispatchParameters.IsConsignorsRoute)
                res = DispathCategoryContractsEnum.ContainerRoute;
            else if (wagons.Count > 0 && wagons[0].Containers.Count > 0)
            {
                if (wagons[0].Containers.Count > 1)
                    res = DispathCategoryContractsEnum.ContainerGroupe;
                else
                    res = wagons[0].Containers[0].GetCargoTotalWeight() == 0 ? DispathCategoryContractsEnum.ContainerEmpty : DispathCategoryContractsEnum.ContainerFull;
            }

            // For example, one wagon with one container whose total is zero, and no consignor's
            // route, returns ContainerEmpty as an int.
            return (int)res;
        }

        /// <summary>
        /// Разрахунок конструктивного плану формування 
        /// </summary>
        /// <returns>конструктивний план формування</returns>
        public override FormationPlanEnum GetDispatchFormationPlan()
        {
            // The same formation plan is returned for every consist.
            return FormationPlanEnum.MiddleContainer;
        }

        /// <summary>
        /// Розрахунок маси вантажу
        /// </summary>
        /// <param name="wagons">Список вагонів</param>
        /// <returns>Маса вантажу</returns>
        public override double GetCargoTotalWeight(List<WagonLight> wagons)
        {
            // Adds up the weight that each container of each wagon reports. For example,
            // containers reporting 10 and 15 give 25, and an empty list gives 0.
            double res = 0;
            foreach (var w in wagons)
            {
                foreach (var p in w.Containers)
                {
                    res += p.GetCargoTotalWeight();
                }
            }
            return res;
        }

        /// <summary>
        /// Валідація змінних перевезень і виправлення їх значень якщо потрібно 
        /// </summary>
        /// <param name="cons">Склад</param>
        /// <param name="error">Список помилок. Результат ініціалізується нам</param>
        /// <returns>Результат валідації</returns>
        internal override bool ValidateAndFix(ConsLight cons, out string error)
        {
            var res = true;
            // Created on the first call and kept; Clear at the end empties it for the next call.
            if (_errorSb == null)
                _errorSb = new StringBuilder();

            // The single & forces both checks to run, so cargo fixes and all messages happen even
            // when the wagon check fails.
            res &= WagonsValidate(cons.WagonsSet) & CargoValidate(cons.WagonsSet);

            // These resets are applied whether or not validation passed.
            ValidateSpecialRateAndFix(cons);

            // Only the value changes to Default; the existing key is kept.
            cons.Locomotive.DeclaredType = new KeyValuePair<string, int>(cons.Locomotive.DeclaredType.Key, (int)DispatchLocomotiveEnum.Default);

            // Read before clearing; the string is empty when no check failed, because every
            // message comes with a false result.
            error = _errorSb.ToString();
            _errorSb.Clear();
            return res;
        }

        /// <summary>
        /// Валідація і виправлення значень для вагонів
        /// </summary>
        /// <param name="wagons">Вагони</param>
        /// <returns>Результат валідації</returns>
        bool WagonsValidate(List<WagonLight> wagons)
        {
            var res = true;
            // Container carriage accepts exactly one wagon; any other count fails with one message
            // and no per-wagon checks or fixes.
            if (wagons.Count == 1)
            {
                // Reference values taken from the first wagon. Each flag switches off at its first
                // mismatch so that its message is not repeated.
                var sameOwnership = true;
                var sameAdmin = true;
                var sameType = true;
                var firstOwnership = wagons[0].Ownership.Value;
                var firstAdmin = wagons[0].RwAdminId.Value;
                var firstType = wagons[0].RsType.RollingStockId;

                foreach (var w in wagons)
                {
                    if (sameOwnership)
                    {
                        if (w.Ownership.Value != firstOwnership)
                        {
                            sameOwnership = false;
                            res = false;
                            _errorSb.AppendLine("Перелік вагонів містить вагони що мають різну належність.");
                        }
                    }
                    // Друга перевірка
                    if (sameAdmin)
                    {
                        if (w.RwAdminId.Value != firstAdmin)
                        {
                            sameAdmin = false;
                            res = false;
                            _errorSb.AppendLine("Перелік вагонів містить вагони що приписані до різних залізничних адміністрацій.");
                        }
                    }
                    // Третя перевірка
                    if (sameType)
                    {
                        if (w.RsType.RollingStockId != firstType)
                        {
                            sameType = false;
                            res = false;
                            _errorSb.AppendLine("Перелік вагонів містить вагони ріних типів.");
                        }
                    }
                    // Четверта перевірка та виправлення
                    if (w.Cargoes.Count > 0)
                    {
                        // Wagon-level cargo is not allowed; cargo belongs in the containers.
                        res = false;
                        _errorSb.AppendLine("В цьому перевезенні вагон не має містити вантаж.");
                    }

                    if (w.WagonAdditional)
                    {
                        // Additional wagons fail here, even though ValidatePurposeWagonUsing has a
                        // separate branch for them.
                        res = false;
                        _errorSb.AppendLine("Перевезення не підтримує додаткові вагони (рама, буфер, для провідників).");
                    }

                    // провідники
                    if (w.EscortCount != 0)
                    {
                        res = false;
                        _errorSb.AppendLine("Перевезення не підтримує провідників.");
                    }

                    // Призначення вагона ()
                    if (!ValidatePurposeWagonUsing(w))
                    {
                        // The purpose, substitution, ownership and oversize helpers append their
                        // own messages; only the result is combined here.
                        res = false;
                    }

                    // заміна ()
                    if (!ValidateSubstitution(w))
                    {
                        res = false;
                    }

                    // Належність ()
                    if (!ValidateOwnership(w))
                    {
                        res = false;
                    }

                    // Габаритність вагона (вагон)
                    if (!ValidateOversize(w.WagonOversize, "вагона"))
                    {
                        // Both oversize checks run before the fixes below, which zero the
                        // equipment weight and remove the equipment oversize for every wagon
                        // visited.
                        res = false;
                    }
                    // Габаритность обладнения вагона (обладнання)
                    if (!ValidateOversize(w.EquipOversize, "обладнання вагона"))
                    {
                        res = false;
                    }

                    //Масса обладнения вагона
                    w.EquipmentWeight = 0;
                    //анульовані попередні габарити
                    w.EquipOversize.RemoveOversize();
                }

                // Non-additional wagons are counted. With more than one, every container's first
                // cargo must share the ETSNG code of the first container, and checking stops at
                // the first difference.
                var groupWagons = wagons.Where(x => !x.WagonAdditional).Count();
                if (groupWagons > 1)
                {
                    var firstBox = wagons.Where(x => !x.WagonAdditional).FirstOrDefault();

                    if (firstBox != null && firstBox.Containers.Count > 0)
                    {
                        var firstCargoContainer = firstBox.Containers[0];
                        var allBoxes = wagons.Where(x => !x.WagonAdditional).SelectMany(y => y.Containers);
                        foreach (var box in allBoxes)
                        {
                            // Containers without cargo are skipped in this comparison.
                            if (firstCargoContainer != box && firstCargoContainer.Cargoes.Count > 0 && box.Cargoes.Count > 0 && (firstCargoContainer.Cargoes[0].EtsngCode != box.Cargoes[0].EtsngCode))
                            {
                                res = false;

                                _errorSb.AppendLine("В цьому перевезенні усі грузові вагони мають мати однаковий вантаж.");
                                break;
                            }
                        }
                    }
                }
            }
            else if (wagons.Count > 1)
            {
                // Adds one message no matter how many wagons there are.
                res = false;
                _errorSb.AppendLine("Для контейнерного перевезення має бути тільки один вагон.");
            }
            else
            {
                // An empty wagon list fails here.
                res = false;
                _errorSb.AppendLine("Кількість вагонів дорівнює нулю.");
            }

            return res;
        }

        /// <summary>
        /// Валідація і виправлення значень для вантажу
        /// </summary>
        /// <param name="wagons">Вагони</param>
        /// <returns>Результат валідації</returns>
        bool CargoValidate(List<WagonLight> wagons)
        {
            var res = true;
            // Flags shared by every container in one call; indices 1 and 2 make the missing ETSNG
            // and GNG messages appear at most once each.
            var mes = new bool[] { true, true, true, true, true, true, true, true, true };

            wagons.ForEach(w =>
            {
                w.Containers.ForEach(p =>
                {
                    // &= always evaluates WagonCargoValidate, so every container is checked and
                    // fixed.
                    res &= WagonCargoValidate(p, mes);
                });
            });
            return res;
        }

        bool WagonCargoValidate(ContainerLight box, bool[] mes)
        {
            bool res = true;
            // Перевірка 1 (вантаж)
            if (box.Cargoes.Count == 0)
            {
                // Zero cargoes and more than one cargo fail with different messages; the loop
                // below then runs over whatever cargo is present.
                res = false;
                _errorSb.AppendLine("Контейнер не містить вантаж.");
            }
            else if (box.Cargoes.Count > 1)
            {
                res = false;
                _errorSb.AppendLine("Контейнер містить два чи більше вантажів.");
            }

            box.Cargoes.ForEach(q =>
            {
                // Вага вантажу
                if (q.RealWeight == 0)
                {
                    // A loaded container's cargo must have a non-zero real weight. Any value other
                    // than 0, including a negative one, passes this check.
                    res = false;
                    _errorSb.AppendLine("Вага вантажу дорівнює нулю.");
                }

                // Code checks run only when cargo input is enabled, which the constructor sets to
                // true.
                if (CargoInputEnabled)
                {
                    // Код ЄТСНВ
                    if (mes[1] && q.EtsngCode == 0)
                    {
                        // The flag goes false after the first missing code, so later cargoes
                        // missing the same code still fail silently.
                        res = false;
                        mes[1] = false;
                        _errorSb.AppendLine("Не вказан код вантажу по ЄТСНВ.");
                    }

                    // Код ГНВ
                    if (mes[2] && q.GngCode == 0)
                    {
                        res = false;
                        mes[2] = false;
                        _errorSb.AppendLine("Не вказан код вантажу по ГНВ.");
                    }
                }

                // Перевірка часу дії: Схолодження (вантаж)
                q.CargoPreсooling = false;

                //видаляються очиненні габарити
                q.Oversize.RemoveOversize();
            });
            // Precooling has been switched off and cargo oversize removed for every cargo, whether
            // it passed or not.
            return res;
        }

        /// <summary>
        /// Перевірка Використання вагона відповідно до justifPlanKindFlags
        /// </summary>
        /// <param name="wagon">Вагон</param>
        /// <returns>Результат</returns>
        bool ValidatePurposeWagonUsing(WagonLight wagon)
        {
            // Starts false, so only the Default branch or a passing allowed-purpose check returns
            // true.
            bool res = false;
            if (wagon.PurposeWagonUsing.Value != (int)PurposeWagonUsing.Default)
            {
                if (wagon.PurposeWagonUsing.Value != (int)PurposeWagonUsing.Empty)
                {
                    // A value must equal a named member; a combination of flags without its own
                    // name fails.
                    res = Enum.IsDefined(typeof(PurposeWagonUsing), wagon.PurposeWagonUsing.Value);
                    if (!res)
                    {
                        _errorSb.AppendLine("PurposeWagonUsing містить неприпустимі флаги для данної перевезення.");
                    }
                    else
                    {
                        if (!wagon.WagonAdditional)
                        {
                            // Passes only if every bit of the wagon's purpose is also set in
                            // WithContainers, as set in the constructor.
                            if (!WagonUsing.AvailalblePurposes.HasFlag((PurposeWagonUsing)wagon.PurposeWagonUsing.Value))
                            {
                                res = false;
                                _errorSb.AppendLine(string.Format("Вагон в цьому перевезенні не підтримує признчаення (PurposeWagonUsing) {0}.", wagon.PurposeWagonUsing.Value));
                            }
                        }
                        else
                        if (!WagonUsing.AdditionalAvailalblePurposes.HasFlag((PurposeWagonUsing)wagon.PurposeWagonUsing.Value))
                        {
                            // Additional wagons are compared with Empty instead.
                            res = false;
                            _errorSb.AppendLine(string.Format("Додатковий вагон в цьому перевезенні не підтримує признчаення (PurposeWagonUsing) {0}.", wagon.PurposeWagonUsing.Value));
                        }
                    }
                }
                else
                {
                    _errorSb.AppendLine("PurposeWagonUsing містить неприпустимі флаги для данної перевезення.");
                }
            }
            else
            {
                res = true;
            }
            return res;
        }

        bool ValidateSubstitution(WagonLight wagon)
        {
            // Only values that match a named SubstitutionEnum member pass.
            bool res = Enum.IsDefined(typeof(SubstitutionEnum), wagon.Substitution.Value);

            if (!res)
            {
                _errorSb.AppendLine("Substitution містить неприпустиме значення.");
            }

            return res;
        }
        bool ValidateOwnership(WagonLight wagon)
        {
            // Only values that match a named OwnershipTypeEnum member pass.
            bool res = Enum.IsDefined(typeof(OwnershipTypeEnum), wagon.Ownership.Value);
            if (!res)
            {
                _errorSb.AppendLine("Ownership містить неприпустиме значення.");
            }
            return res;
        }

        bool ValidateOversize(OversizeLight oversize, string addErrorMsg = "")
        {
            bool res = true;

            // The inclusive Item1 to Item2 ranges come from the base class. Checking stops at the
            // first failing dimension, and one message names only the part (wagon or equipment)
            // through addErrorMsg.
            if (oversize.Bottom < _bottomOversizeLimits.Item1 || oversize.Bottom > _bottomOversizeLimits.Item2)
            {
                res = false;
            }
            else
            if (oversize.Side < _sizeOversizeLimits.Item1 || oversize.Side > _sizeOversizeLimits.Item2)
            {
                res = false;
            }
            else
            if (oversize.Top < _topOversizeLimits.Item1 || oversize.Top > _topOversizeLimits.Item2)
            {
                res = false;
            }
            else
            if (oversize.Extra < _extraOversizeLimits.Item1 || oversize.Extra > _extraOversizeLimits.Item2)
            {
                res = false;
            }
            if (!res)
            {
                _errorSb.AppendLine("Помилкове значення негаритності " + addErrorMsg);
            }

            return res;
        }

        /// <summary>
        /// Both user-entered special-rate values are forced to zero on every call, with no message.
        /// </summary>
        void ValidateSpecialRateAndFix(ConsLight cons)
        {
            //Ставка плати за користування вагонами від користувача
            cons.SpecialRate.UserRatePaymentUseWagon = 0;
            //Коефіцієнт порожнього пробігу вагонів від користувача
            cons.SpecialRate.UserCoeffEmptyWagonMileage = 0;
        }
    }
}
