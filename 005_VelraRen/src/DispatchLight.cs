/*
 * Describes kinds of rail dispatch and checks a consignment against the rules of the kind chosen.
 * DispatchLight holds the shared parts: a parameters object, wagon-usage settings, feature flags
 * and oversize limits. Its two container kinds set those flags in their constructors, and each
 * validates a consignment through ValidateAndFix. The empty-container kind derives from the loaded
 * one, so its constructor runs second and overwrites some of the values the loaded constructor
 * set. ValidateAndFix runs the private checks, which append messages to a per-instance
 * StringBuilder and also change the consignment in place. The builder's text becomes the error
 * string and is then cleared, so calls on one instance must not overlap.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace FenviTo
{
    /// <summary>
    /// Base for every dispatch kind. A subclass supplies the type id, the base type, the category
    /// and the validation, and sets the feature flags in its constructor. Those flags drive
    /// CorrectParameterValues, GetCargoTotalWeight and the cargo checks.
    /// </summary>
    internal abstract class DispatchLight
    {
        internal const DispatchComeBackEnum TypeWagonReturnDef = DispatchComeBackEnum.All;

        /// <summary>
        /// Each concrete kind returns one fixed enum value, for example ContainerLargeLoad or
        /// ContainerLargeEmpty for the two kinds below.
        /// </summary>
        public abstract DispatchTypeIdEnum DispatchTypeId { get; }

        /// <summary>
        /// The large-container kinds here return 2; the empty kind inherits that value from the
        /// loaded kind.
        /// </summary>
        public abstract int DispatchBaseType { get; }

        /// <summary>
        /// Returns the category enum value cast to int; the loaded-container override shows how it
        /// is chosen from the parameters and the first wagon.
        /// </summary>
        public abstract int GetDispatchCategory(List<WagonLight> wagons);

        /// <summary>
        /// Inclusive oversize ranges: Item1 is the minimum and Item2 the maximum. Bottom and side
        /// allow 0..6, top 0..3 and extra 0..8, so a side value of 7 or a top value of 4 is out of
        /// range.
        /// </summary>
        internal readonly Tuple<int, int> _bottomOversizeLimits = new Tuple<int, int>(0, 6);
        internal readonly Tuple<int, int> _sizeOversizeLimits = new Tuple<int, int>(0, 6);
        internal readonly Tuple<int, int> _topOversizeLimits = new Tuple<int, int>(0, 3);
        internal readonly Tuple<int, int> _extraOversizeLimits = new Tuple<int, int>(0, 8);

        /// <summary>
        /// The constructor always replaces this initial object, with either the caller's parameters
        /// or a new instance.
        /// </summary>
        private DispatchParametersLight _parameters = new DispatchParametersLight();
        /// <summary>
        /// Derived constructors fill in the allowed purposes on this object, so it must exist
        /// before they run; the field initializer makes sure of that.
        /// </summary>
        private DispatchWagonUsingInner _wagonUsing = new DispatchWagonUsingInner();

        /// <summary>
        /// Passes null, so the instance gets a fresh DispatchParametersLight rather than sharing
        /// one.
        /// </summary>
        public DispatchLight() : this(null) { }

        /// <summary>
        /// Stores a non-null parameters object by reference. Later constructor writes such as
        /// IsComeback, and CorrectParameterValues, therefore change the caller's object as well.
        /// </summary>
        public DispatchLight(DispatchParametersLight parameters)
        {
            // Base default only; a derived constructor may overwrite it, and the loaded-container
            // kind sets it to false.
            CargoAlwaysSame = true;
            if (parameters != null)
                _parameters = parameters;
            else
                _parameters = new DispatchParametersLight();
        }

        /// <summary>
        /// The setter accepts null. CorrectParameterValues checks for null and Clone uses a
        /// null-conditional call, so a null value is tolerated there.
        /// </summary>
        public DispatchParametersLight DispatchParameters { get { return _parameters; } set { _parameters = value; } }
        /// <summary>
        /// Clone calls WagonUsing.Clone() without a null check, so this property has to hold an
        /// object whenever Clone is used.
        /// </summary>
        public DispatchWagonUsingInner WagonUsing { get { return _wagonUsing; } set { _wagonUsing = value; } }

        /// <summary>
        /// Can be set only from this class or a subclass; it stays false unless a subclass sets it.
        /// </summary>
        public bool RouteCalculationRequiredForValidation { get; protected set; } 

        /// <summary>
        /// Feature switches set by each kind's constructor. CorrectParameterValues uses
        /// ConsignorsRoute, AfterDeconcentration, Comeback and ContSetWagon to reset parameter
        /// values.
        /// </summary>
        internal bool ConsignorsRouteEnabled { get; set; }
        internal bool AfterDeconcentrationEnabled { get; set; }
        /// <summary>
        /// When true, the base GetCargoTotalWeight leaves additional wagons out of the total.
        /// </summary>
        internal bool GroupedDispatchEnabled { get; set; }
        internal bool WagonsSupplyEnabled { get; set; }
        internal bool ComebackEnabled { get; set; }
        internal bool ContSetWagonEnabled { get; set; }
        internal bool EscortEnabled { get; set; }
        internal bool WagonEquipmentEnabled { get; set; }
        /// <summary>
        /// Gates the checks for missing ETSNG and GNG codes during cargo validation.
        /// </summary>
        internal bool CargoInputEnabled { get; set; }
        internal bool CargoWeightNeeded {get; set;}
        internal bool CargoAlwaysSame { get; set; }
        internal bool BoxAlwaysIdetical { get; set; }
        internal bool WagonUsingEnabled {get;set;}
        internal bool WagonCargoVisible {get; set;}
        internal bool WagonSubstitutionEnabled {get;set;}

        /// <summary>
        /// Makes a copy that can be changed on its own for flags, wagon usage and parameters.
        /// </summary>
        public DispatchLight Clone()
        {
            // MemberwiseClone copies every field: flags and strings by value, other reference
            // fields by reference. A derived class's error builder, once created, is therefore
            // shared between the original and the copy.
            var p = (DispatchLight)this.MemberwiseClone();
            // Replaced with clones so that editing purposes or parameters on the copy leaves the
            // original unchanged.
            p.WagonUsing = WagonUsing.Clone();
            p.DispatchParameters = DispatchParameters?.Clone();
            return p;
        }

        /// <summary>
        /// The default accepts every route and reports no message; a kind that restricts routes
        /// would override this.
        /// </summary>
        public virtual bool TryValidateRoute(RouteConsLight route, out string errMsg)
        {
            errMsg = null;
            return true;
        }

        /// <summary>
        /// Sums cargo weight over the wagons. For wagons holding 10 and 20 plus an additional wagon
        /// holding 5, the grouped mode gives 30 and the other mode gives 35.
        /// </summary>
        public virtual double GetCargoTotalWeight(List<WagonLight> wagons)
        {
            // An empty list yields 0 in both branches.
            double res = 0;
            if (GroupedDispatchEnabled)
                wagons.ForEach(p => { res += (p.WagonAdditional) ? 0 : p.GetCargoTotalWeight(); });
            else
            {
                if (wagons.Count > 0)
                {
                    foreach (var wag in wagons)
                        res += wag.GetCargoTotalWeight();
                }
            }
            return res;
        }

        /// <summary>
        /// The default plan is by wagon; the large-container kinds override it with LargeContainer.
        /// </summary>
        public virtual FormationPlanEnum GetDispatchFormationPlan()
        {
            return FormationPlanEnum.Wagon;
        }

        /// <summary>
        /// Brings the parameters in line with the kind's flags by clearing options the kind does
        /// not support. It does nothing when the parameters are null.
        /// </summary>
        internal void CorrectParameterValues()
        {
            if (_parameters != null)
            {
                if (!ConsignorsRouteEnabled)
                { _parameters.IsConsignorsRoute = false; }

                if (!AfterDeconcentrationEnabled)
                { _parameters.IsAfterDeconcentration = false; }

                // When comeback is enabled, a value of 0 is raised to 1 and any other value is
                // kept, so 2 stays 2. When it is disabled, the value is forced to 0. Both
                // assignments replace the key with an empty string.
                if (ComebackEnabled)
                {
                    if (_parameters.IsComeback.Value == 0)
                        _parameters.IsComeback = new KeyValuePair<string, int>("", 1);
                }
                else
                    _parameters.IsComeback = new KeyValuePair<string, int>("", 0);

                // Only clears IsContSetWagon; enabling the flag leaves the current value as it is.
                if (!ContSetWagonEnabled)
                { _parameters.IsContSetWagon = false; }
            }
        }

        /// <summary>
        /// Static registry holding one default-built instance per kind, created when the type is
        /// first used. Every user shares these instances, so a change to one is seen everywhere;
        /// Clone gives a separate copy.
        /// </summary>
        internal static List<DispatchLight> _DispatchTypes = new List<DispatchLight>
        {
            new DispatchContainerLargeEmptyInner(),
            new DispatchContainerLargeLoadInner(),
            new DispatchContainerMiddleEmptyInner(),
            new DispatchContainerMiddleLoadInner(),
            new DispatchWagonCargoSetInner(),
            new DispatchWagonClutchInner(),
            new DispatchWagonEmptyInner(),
            new DispatchWagonLoadInner(),
            new DispatchWagonRsAxisesInner()
        };

        /// <summary>
        /// Returns whether the consignment passes and puts the collected messages in error.
        /// Implementations may also change the consignment while they check it.
        /// </summary>
        internal abstract bool ValidateAndFix(ConsLight cons, out string error);
    }

    /// <summary>
    /// Empty large-container dispatch. It inherits the flags of the loaded kind and then turns off
    /// comeback and wagon supply, shows wagon cargo and drops the weight requirement. Its
    /// validation is the same as the loaded kind's, except that each cargo weight must be zero.
    /// </summary>
    internal class DispatchContainerLargeEmptyInner : DispatchContainerLargeLoadInner
    {
        /// <summary>
        /// GetType() returns the runtime type, so this field and the base class's field of the same
        /// name hold the same name.
        /// </summary>
        private string _dispatchKey;
        /// <summary>
        /// Created on the first ValidateAndFix call and cleared at the end of every call. It is
        /// separate from the base class's private builder of the same name.
        /// </summary>
        private System.Text.StringBuilder _errorSb; 

        public DispatchContainerLargeEmptyInner() : this(null) { }
        /// <summary>
        /// The base constructor has already set IsComeback to 1 and the loaded flags, and the lines
        /// below overwrite the ones that differ.
        /// </summary>
        protected DispatchContainerLargeEmptyInner(DispatchParametersLight parameters)
            : base(parameters)
        {
            _dispatchKey = GetType().Name;
            ComebackEnabled = false;
            WagonsSupplyEnabled = false;
            WagonCargoVisible = true;
            CargoWeightNeeded = false;
            // Sets comeback to 0, in line with ComebackEnabled being false, so
            // CorrectParameterValues keeps it at 0.
            DispatchParameters.IsComeback = new KeyValuePair<string, int>("", 0);
        }
        public override DispatchTypeIdEnum DispatchTypeId { get { return DispatchTypeIdEnum.ContainerLargeEmpty; } }

        /// <summary>
        /// Always 0, whatever the wagons hold, because this kind requires every cargo weight to be
        /// zero.
        /// </summary>
        public override double GetCargoTotalWeight(List<WagonLight> wagons)
        { return 0; }

        /// <summary>
        /// Runs the wagon and cargo checks, then normalises the special rate and the locomotive
        /// type whatever the result. It returns the combined result and the accumulated messages.
        /// </summary>
        internal override bool ValidateAndFix(ConsLight cons, out string error)
        {
            bool q = true;
            if (_errorSb == null)
                _errorSb = new System.Text.StringBuilder();
            // The non-short-circuit & makes sure CargoValidate runs, and adds its messages, even
            // when WagonsValidate fails.
            q &= WagonsValidate(cons.WagonsSet) & CargoValidate(cons.WagonsSet);
            ValidateSpecialRateAndFix(cons);
            // Sets the declared locomotive type value to 1 and keeps its existing key; this
            // happens even when validation fails.
            cons.Locomotive.DeclaredType = new KeyValuePair<string, int>(cons.Locomotive.DeclaredType.Key, 1);
            error = _errorSb.ToString();
            // Clearing after reading the text lets the next call start with an empty message list.
            _errorSb.Clear();
            return q;
        }

        #region Внутренняя виалидация

        /// <summary>
        /// Requires exactly one wagon. That wagon must carry no cargo outside containers, must not
        /// be an additional wagon and must have no escort, and its purpose, substitution and
        /// ownership must be valid. Its equipment weight and equipment oversize are then reset.
        /// </summary>
        private bool WagonsValidate(List<WagonLight> wagons)
        {
            bool z = true;
            if (wagons.Count == 1)
            {
                // The flags q, w and e make each mismatch message (ownership, railway
                // administration, rolling-stock type) appear at most once per call.
                bool q = true, w = true, e = true;
                // Reference values are taken from the first wagon, and every wagon is compared
                // with them.
                int own = wagons[0].Ownership.Value;
                int rwAdmin = wagons[0].RwAdminId.Value;
                int rwType = wagons[0].RsType.RollingStockId;
                foreach (var wag in wagons)
                {
                    if (q)
                        if (wag.Ownership.Value != own)
                        {
                            q = false;
                            z = false;
                            _errorSb.AppendLine(@"Перелік вагонів містить вагони що мають різну належність.");
                        }
                    if (w)
                        if (wag.RwAdminId.Value != rwAdmin)
                        {
                            w = false;
                            z = false;
                            _errorSb.AppendLine(@"Перелік вагонів містить вагони що приписані до різних залізничних адміністрацій.");
                        }
                    if ((e) && (wag.RsType.RollingStockId != rwType))
                    {
                        e = false;
                        z = false;
                        _errorSb.AppendLine(@"Перелік вагонів містить вагони ріних типів.");
                    }
                    // Cargo must sit in containers, so any cargo attached directly to the wagon is
                    // an error.
                    if (wag.Cargoes.Count > 0)
                    {
                        z = false;
                        _errorSb.AppendLine(@"В цьому перевезенні вагон не має містити вантаж.");
                    }
                    if (wag.WagonAdditional)
                    {
                        z = false;
                        _errorSb.AppendLine(@"Перевезення не підтримує додаткові вагони (рама, буфер, для провідників).");
                    }
                    if (wag.EscortCount != 0)
                    {
                        z = false;
                        _errorSb.AppendLine(@"Перевезення не підтримує провідників.");
                    }

                    // These helpers append their own messages, so only the result flag is cleared
                    // here.
                    if (!ValidatePurposeWagonUsing(wag))
                    {
                        z = false;
                    }
                    if (!ValidateSubstitution(wag))
                    {
                        z = false;
                    }
                    if (!ValidateOwnership(wag))
                    {
                        z = false;
                    }

                    // The reset is applied to each wagon whether or not it passed the checks
                    // above.
                    wag.EquipmentWeight = 0;
                    wag.EquipOversize.RemoveOversize();
                }

                // Compares the first cargo's ETSNG code in the first container of the first
                // non-additional wagon with the first cargo of every other container. With codes
                // 100, 100 and 200, the third container triggers one message and the loop stops.
                if (wagons.Where(x => !x.WagonAdditional).Count() > 1)
                {
                    WagonLight wagFirst = wagons.Where(x => !x.WagonAdditional).FirstOrDefault();
                    if (wagFirst != null && wagFirst.Containers.Count > 0)
                    {
                        ContainerLight box1 = wagFirst.Containers[0];
                        foreach (var container in wagons.Where(x => !x.WagonAdditional).SelectMany(y => y.Containers))
                        {
                            // A reference comparison that skips the container the others are
                            // compared with.
                            if (box1 != container)
                            {
                                // Containers without cargo are skipped here; WagonCargoValidate
                                // reports them separately.
                                if ((box1.Cargoes.Count > 0) && (container.Cargoes.Count > 0))
                                {
                                    if (box1.Cargoes[0].EtsngCode != container.Cargoes[0].EtsngCode)
                                    {
                                        z = false;
                                        _errorSb.AppendLine(@"В цьому перевезенні усі грузові вагони мають мати однаковий вантаж.");
                                        break;
                                    }
                                }
                            }
                        }
                    }

                }

            }
            else if (wagons.Count > 1)
            {
                // A container dispatch accepts exactly one wagon, so a list of two or more is
                // rejected without checking any wagon.
                z = false;
                _errorSb.AppendLine(@"Для контейнерного перевезення має бути тільки один вагон.");
            }
            else
            {
                // Reached for an empty list; no wagon-level fields are touched in this case.
                z = false;
                _errorSb.AppendLine(@"Кількість вагонів дорівнює нулю.");
            }
            return z;
        }

        /// <summary>
        /// Checks every container of every wagon, and res &amp;= keeps checking after a failure.
        /// The one mes array is shared, so the missing-code messages appear at most once per call.
        /// Wagons without containers leave the result true.
        /// </summary>
        private bool CargoValidate(List<WagonLight> wagons)
        {
            bool res = true;
            var mes = new bool[9] { true, true, true, true, true, true, true, true, true };
            wagons.ForEach(q => q.Containers.ForEach(p => res &= WagonCargoValidate(p, mes)));
            return res;
        }

        /// <summary>
        /// A container must hold exactly one cargo, and for this kind that cargo's weight must be
        /// zero. Codes are required only when CargoInputEnabled is set. Each cargo is then
        /// normalised.
        /// </summary>
        private bool WagonCargoValidate(ContainerLight box, bool[] mes)
        {
            bool res = true;

            if (box.Cargoes.Count == 0)
            {
                res = false;
                _errorSb.AppendLine(@"Контейнер не містить вантаж.");
            }
            else
            {
                if (box.Cargoes.Count > 1)
                {
                    res = false;
                    _errorSb.AppendLine(@"Контейнер містить два чи більше вантажів.");
                }
            }

            // This runs for every cargo even after the count check failed. A container with two
            // cargoes therefore gets the count message and the per-cargo messages as well.
            box.Cargoes.ForEach(
                q =>
                {
                    // The empty kind requires zero weight, which is the reverse of the loaded
                    // kind's rule.
                    if (q.RealWeight != 0)
                    {
                        res = false;
                                _errorSb.AppendLine(@"Вага вантажу не дорівнює нулю.");
                    }

                    // Index 1 controls the ETSNG message and index 2 the GNG message. A code of 0
                    // counts as not given.
                    if (CargoInputEnabled)
                    {
                        if (mes[1] && (q.EtsngCode == 0))
                        {
                            res = false;
                            mes[1] = false;
                            _errorSb.AppendLine(@"Не вказан код вантажу по ЄТСНВ.");
                        }

                        if (mes[2] && (q.GngCode == 0))
                        {
                            res = false;
                            mes[2] = false;
                            _errorSb.AppendLine(@"Не вказан код вантажу по ГНВ.");
                        }
                    }

                    // Precooling is cleared and oversize removed on each cargo, valid or not.
                    q.CargoPreсooling = false;
                    q.Oversize.RemoveOversize();
                }
            );
            return res;
        }

        /// <summary>
        /// A purpose value of -1 is accepted as it stands, and 0 is rejected. Any other value must
        /// be a defined PurposeWagonUsing member, and all of its bits must be in the allowed set:
        /// AvailalblePurposes for normal wagons, AdditionalAvailalblePurposes for additional ones.
        /// </summary>
        private bool ValidatePurposeWagonUsing(WagonLight wagon)
        {
            bool res = false;
            if (wagon.PurposeWagonUsing.Value != -1)
            {
                if (wagon.PurposeWagonUsing.Value != 0)
                {
                    // Enum.IsDefined accepts only values declared in the enum, so a combination of
                    // flags that has no declared member of its own fails here.
                    res = Enum.IsDefined(typeof(PurposeWagonUsing), wagon.PurposeWagonUsing.Value);
                    if (!res)
                    {
                        _errorSb.AppendLine(@"PurposeWagonUsing містить неприпустимі флаги для данної перевезення.");
                    }
                    else
                    {
                        if (!wagon.WagonAdditional)
                        {
                              // HasFlag passes when every bit of the wagon's purpose is present in
                              // the allowed set; the loaded constructor sets that set to
                              // WithContainers.
                              if(!WagonUsing.AvailalblePurposes.HasFlag((PurposeWagonUsing)(wagon.PurposeWagonUsing.Value)))
                              {
                                  res = false;
                                  _errorSb.AppendLine($"Вагон в цьому перевезенні не підтримує признчаення (PurposeWagonUsing) {wagon.PurposeWagonUsing.Value}.");
                              }
                        }
                        else
                        {
                            if(!WagonUsing.AdditionalAvailalblePurposes.HasFlag((PurposeWagonUsing)(wagon.PurposeWagonUsing.Value)))
                            {
                                  res = false;
                                  _errorSb.AppendLine($@"Додатковий вагон в цьому перевезенні не підтримує признчаення (PurposeWagonUsing) {wagon.PurposeWagonUsing.Value}.");
                            }
                        }

                    }

                }
                else
                {
                    _errorSb.AppendLine(@"PurposeWagonUsing містить неприпустимі флаги для данної перевезення.");
                }
            }
            else
            {
                res = true;
            }
            return res;
        }

        /// <summary>
        /// Passes only when the substitution value is declared in SubstitutionEnum.
        /// </summary>
        private bool ValidateSubstitution(WagonLight wagon)
        {
            bool res = Enum.IsDefined(typeof(SubstitutionEnum), wagon.Substitution.Value);
            if (!res)
            {
                _errorSb.AppendLine(@"Substitution містить неприпустиме значення.");
            }
            return res;
        }

        /// <summary>
        /// Passes only when the ownership value is declared in OwnershipTypeEnum.
        /// </summary>
        private bool ValidateOwnership(WagonLight wagon)
        {
            bool res = Enum.IsDefined(typeof(OwnershipTypeEnum), wagon.Ownership.Value);
            if (!res)
            {
                _errorSb.AppendLine(@"Ownership містить неприпустиме значення.");
            }
            return res;
        }

        /// <summary>
        /// Checks bottom, side, top and extra in that order and stops at the first value outside
        /// its inclusive range. For example, top 4 fails against 0..3. One message is written, with
        /// addErrorMsg appended.
        /// </summary>
        private bool ValidateOversize(OversizeLight oversize, string addErrorMsg = "")
        {
            bool res = true;
            if ((oversize.Bottom < _bottomOversizeLimits.Item1) || (oversize.Bottom > _bottomOversizeLimits.Item2))
                res = false;
            else if ((oversize.Side < _sizeOversizeLimits.Item1) || (oversize.Side > _sizeOversizeLimits.Item2))
                res = false;
            else if ((oversize.Top < _topOversizeLimits.Item1) || (oversize.Top > _topOversizeLimits.Item2))
                res = false;
            else if ((oversize.Extra < _extraOversizeLimits.Item1) || (oversize.Extra > _extraOversizeLimits.Item2))
                res = false;
            if (!res)
            {
                _errorSb.AppendLine(@"Помилкове значення негаритності " + addErrorMsg);
            }
            return res;
        }

        /// <summary>
        /// Adds no messages and always succeeds; it only resets the two user-supplied special-rate
        /// values to 0.
        /// </summary>
        private void ValidateSpecialRateAndFix(ConsLight cons)
        {
            cons.SpecialRate.UserRatePaymentUseWagon = 0;
            cons.SpecialRate.UserCoeffEmptyWagonMileage = 0;
        }
        #endregion
    }


    /// <summary>
    /// Loaded large-container dispatch: one wagon whose containers each hold exactly one cargo with
    /// a non-zero weight. It enables consignor routes, grouping, comeback, wagon supply and
    /// container sets, and it limits wagon purposes to WithContainers.
    /// </summary>
    internal class DispatchContainerLargeLoadInner : DispatchLight
    {
        private string _dispatchKey;
        /// <summary>
        /// Created on first use and cleared after each ValidateAndFix; the empty subclass uses a
        /// separate builder of its own.
        /// </summary>
        private System.Text.StringBuilder _errorSb; 

        public DispatchContainerLargeLoadInner() : this(null) { }

        /// <summary>
        /// The base constructor has already stored or created the parameters, and the flag values
        /// below replace the base defaults, including CargoAlwaysSame.
        /// </summary>
        public DispatchContainerLargeLoadInner(DispatchParametersLight parameters)
            : base(parameters)
        {
            _dispatchKey = GetType().Name;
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
            // Purpose validation reads these sets: a normal wagon may only be WithContainers, and
            // additional wagons may only use the Empty purpose.
            WagonUsing.AvailalblePurposes = PurposeWagonUsing.WithContainers;
            WagonUsing.Purpose = PurposeWagonUsing.WithContainers;
            WagonUsing.AdditionalAvailalblePurposes = PurposeWagonUsing.Empty;
            // Comeback starts at 1, which CorrectParameterValues keeps because ComebackEnabled is
            // true. The empty subclass resets it to 0 afterwards.
            DispatchParameters.IsComeback = new KeyValuePair<string, int>("", 1);
        }

        public override DispatchTypeIdEnum DispatchTypeId { get { return DispatchTypeIdEnum.ContainerLargeLoad; } }

        public override int DispatchBaseType { get { return 2; } }

        /// <summary>
        /// A consignor route decides the category first. Otherwise only the first wagon is
        /// examined: two or more containers give ContainerGroupe, and one container gives
        /// ContainerEmpty or ContainerFull depending on its total cargo weight. No wagons or no
        /// containers give None.
        /// </summary>
        public override int GetDispatchCategory(List<WagonLight> wagons)
        {
            DispathCategoryContractsEnum res = DispathCategoryContractsEnum.None;
            if (DispatchParameters.IsConsignorsRoute)
                res = DispathCategoryContractsEnum.ContainerRoute;
            else if (wagons.Count > 0 && wagons[0].Containers.Count > 0)
            {
                if (wagons[0].Containers.Count > 1)
                    res = DispathCategoryContractsEnum.ContainerGroupe;
                else
                    res = (wagons[0].Containers[0].GetCargoTotalWeight() == 0) ? DispathCategoryContractsEnum.ContainerEmpty : DispathCategoryContractsEnum.ContainerFull;
            }

            return (int)res;
        }

        public override FormationPlanEnum GetDispatchFormationPlan()
        {
            return FormationPlanEnum.LargeContainer;
        }

        /// <summary>
        /// Adds up container cargo across all wagons, additional wagons included. It ignores cargo
        /// attached directly to wagons and does not depend on GroupedDispatchEnabled. An empty list
        /// returns 0.
        /// </summary>
        public override double GetCargoTotalWeight(List<WagonLight> wagons)
        {
            double res = 0;
            foreach (var wag in wagons)
                foreach (var box in wag.Containers)
                    res += box.GetCargoTotalWeight(); ;
            return res;
        }

        /// <summary>
        /// Same sequence as the empty kind, but it calls this class's own private checks, which
        /// require a non-zero cargo weight.
        /// </summary>
        internal override bool ValidateAndFix(ConsLight cons, out string error)
        {
            bool q = true;
            if (_errorSb == null)
                _errorSb = new System.Text.StringBuilder();
            // The & operator runs both validators so that all messages are collected in one call.
            q &= WagonsValidate(cons.WagonsSet) & CargoValidate(cons.WagonsSet);
            ValidateSpecialRateAndFix(cons);
            // The locomotive type value becomes 1 with its key kept, whether or not validation
            // passed.
            cons.Locomotive.DeclaredType = new KeyValuePair<string, int>(cons.Locomotive.DeclaredType.Key, 1);
            error = _errorSb.ToString();
            _errorSb.Clear();
            return q;
        }

        #region Внутренняя виалидация

        /// <summary>
        /// Same single-wagon rules as the empty kind: no direct cargo, no additional wagon, no
        /// escort, valid purpose, substitution and ownership. The equipment weight and equipment
        /// oversize of each wagon are reset.
        /// </summary>
        private bool WagonsValidate(List<WagonLight> wagons)
        {
            bool z = true;
            if (wagons.Count == 1)
            {
                // Each mismatch message (ownership, railway administration, rolling-stock type) is
                // written at most once because its flag turns off after the first hit.
                bool q = true, w = true, e = true;
                int own = wagons[0].Ownership.Value;
                int rwAdmin = wagons[0].RwAdminId.Value;
                int rwType = wagons[0].RsType.RollingStockId;
                foreach (var wag in wagons)
                {
                    if (q)
                        if (wag.Ownership.Value != own)
                        {
                            q = false;
                            z = false;
                            _errorSb.AppendLine(@"Перелік вагонів містить вагони що мають різну належність.");
                        }
                    if (w)
                        if (wag.RwAdminId.Value != rwAdmin)
                        {
                            w = false;
                            z = false;
                            _errorSb.AppendLine(@"Перелік вагонів містить вагони що приписані до різних залізничних адміністрацій.");
                        }
                    if ((e) && (wag.RsType.RollingStockId != rwType))
                    {
                        e = false;
                        z = false;
                        _errorSb.AppendLine(@"Перелік вагонів містить вагони ріних типів.");
                    }
                    if (wag.Cargoes.Count > 0)
                    {
                        z = false;
                        _errorSb.AppendLine(@"В цьому перевезенні вагон не має містити вантаж.");
                    }
                    if (wag.WagonAdditional)
                    {
                        z = false;
                        _errorSb.AppendLine(@"Перевезення не підтримує додаткові вагони (рама, буфер, для провідників).");
                    }
                    if (wag.EscortCount != 0)
                    {
                        z = false;
                        _errorSb.AppendLine(@"Перевезення не підтримує провідників.");
                    }

                    if (!ValidatePurposeWagonUsing(wag))
                    {
                        z = false;
                    }
                    if (!ValidateSubstitution(wag))
                    {
                        z = false;
                    }
                    if (!ValidateOwnership(wag))
                    {
                        z = false;
                    }

                    // Applied to every wagon, including one that failed a check.
                    wag.EquipmentWeight = 0;
                    wag.EquipOversize.RemoveOversize();
                }

                // The first cargo in the first container of the first non-additional wagon sets
                // the ETSNG code that every other container's first cargo must match.
                if (wagons.Where(x => !x.WagonAdditional).Count() > 1)
                {
                    WagonLight wagFirst = wagons.Where(x => !x.WagonAdditional).FirstOrDefault();
                    if (wagFirst != null && wagFirst.Containers.Count > 0)
                    {
                        ContainerLight box1 = wagFirst.Containers[0];
                        foreach (var container in wagons.Where(x => !x.WagonAdditional).SelectMany(y => y.Containers))
                        {
                            if (box1 != container)
                            {
                                if ((box1.Cargoes.Count > 0) && (container.Cargoes.Count > 0))
                                {
                                    if (box1.Cargoes[0].EtsngCode != container.Cargoes[0].EtsngCode)
                                    {
                                        z = false;
                                        _errorSb.AppendLine(@"В цьому перевезенні усі грузові вагони мають мати однаковий вантаж.");
                                        break;
                                    }
                                }
                            }
                        }
                    }

                }

            }
            else if (wagons.Count > 1)
            {
                // More than one wagon is rejected without any per-wagon check or reset.
                z = false;
                _errorSb.AppendLine(@"Для контейнерного перевезення має бути тільки один вагон.");
            }
            else
            {
                z = false;
                _errorSb.AppendLine(@"Кількість вагонів дорівнює нулю.");
            }
            return z;
        }

        /// <summary>
        /// One flags array for all containers keeps each missing-code message to one per call,
        /// while res &amp;= still checks every container.
        /// </summary>
        private bool CargoValidate(List<WagonLight> wagons)
        {
            bool res = true;
            var mes = new bool[9] { true, true, true, true, true, true, true, true, true };
            wagons.ForEach(q => q.Containers.ForEach(p => res &= WagonCargoValidate(p, mes)));
            return res;
        }

        /// <summary>
        /// A container must hold exactly one cargo with a non-zero weight. The ETSNG and GNG codes
        /// are needed when CargoInputEnabled is set, which this constructor does.
        /// </summary>
        private bool WagonCargoValidate(ContainerLight box, bool[] mes)
        {
            bool res = true;

            if (box.Cargoes.Count == 0)
            {
                res = false;
                _errorSb.AppendLine(@"Контейнер не містить вантаж.");
            }
            else
            {
                if (box.Cargoes.Count > 1)
                {
                    res = false;
                    _errorSb.AppendLine(@"Контейнер містить два чи більше вантажів.");
                }
            }

            box.Cargoes.ForEach(
                q =>
                {
                    // Zero weight is an error here, which is the opposite of the empty kind's
                    // rule.
                    if (q.RealWeight == 0)
                    {
                        res = false;
                                _errorSb.AppendLine(@"Вага вантажу дорівнює нулю.");
                    }

                    if (CargoInputEnabled)
                    {
                        if (mes[1] && (q.EtsngCode == 0))
                        {
                            res = false;
                            mes[1] = false;
                            _errorSb.AppendLine(@"Не вказан код вантажу по ЄТСНВ.");
                        }

                        if (mes[2] && (q.GngCode == 0))
                        {
                            res = false;
                            mes[2] = false;
                            _errorSb.AppendLine(@"Не вказан код вантажу по ГНВ.");
                        }
                    }

                    // Each cargo is normalised whatever the outcome of the checks above.
                    q.CargoPreсooling = false;
                    q.Oversize.RemoveOversize();
                }
            );
            return res;
        }

        /// <summary>
        /// Accepts -1 without checks and rejects 0. Any other value must be a declared
        /// PurposeWagonUsing member whose bits all lie in the allowed set for normal or additional
        /// wagons.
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
                    {
                        _errorSb.AppendLine(@"PurposeWagonUsing містить неприпустимі флаги для данної перевезення.");
                    }
                    else
                    {
                        if (!wagon.WagonAdditional)
                        {
                              if(!WagonUsing.AvailalblePurposes.HasFlag((PurposeWagonUsing)(wagon.PurposeWagonUsing.Value)))
                              {
                                  res = false;
                                  _errorSb.AppendLine($"Вагон в цьому перевезенні не підтримує признчаення (PurposeWagonUsing) {wagon.PurposeWagonUsing.Value}.");
                              }
                        }
                        else
                        {
                            if(!WagonUsing.AdditionalAvailalblePurposes.HasFlag((PurposeWagonUsing)(wagon.PurposeWagonUsing.Value)))
                            {
                                  res = false;
                                  _errorSb.AppendLine($@"Додатковий вагон в цьому перевезенні не підтримує признчаення (PurposeWagonUsing) {wagon.PurposeWagonUsing.Value}.");
                            }
                        }

                    }

                }
                else
                {
                    _errorSb.AppendLine(@"PurposeWagonUsing містить неприпустимі флаги для данної перевезення.");
                }
            }
            else
            {
                res = true;
            }
            return res;
        }

        /// <summary>
        /// Passes only for values declared in SubstitutionEnum; otherwise it adds one message.
        /// </summary>
        private bool ValidateSubstitution(WagonLight wagon)
        {
            bool res = Enum.IsDefined(typeof(SubstitutionEnum), wagon.Substitution.Value);
            if (!res)
            {
                _errorSb.AppendLine(@"Substitution містить неприпустиме значення.");
            }
            return res;
        }

        /// <summary>
        /// Passes only for values declared in OwnershipTypeEnum; otherwise it adds one message.
        /// </summary>
        private bool ValidateOwnership(WagonLight wagon)
        {
            bool res = Enum.IsDefined(typeof(OwnershipTypeEnum), wagon.Ownership.Value);
            if (!res)
            {
                _errorSb.AppendLine(@"Ownership містить неприпустиме значення.");
            }
            return res;
        }

        /// <summary>
        /// Only the first range violation counts: if bottom is 7, the side, top and extra values
        /// are not looked at. One message is written.
        /// </summary>
        private bool ValidateOversize(OversizeLight oversize, string addErrorMsg = "")
        {
            bool res = true;
            if ((oversize.Bottom < _bottomOversizeLimits.Item1) || (oversize.Bottom > _bottomOversizeLimits.Item2))
                res = false;
            else if ((oversize.Side < _sizeOversizeLimits.Item1) || (oversize.Side > _sizeOversizeLimits.Item2))
                res = false;
            else if ((oversize.Top < _topOversizeLimits.Item1) || (oversize.Top > _topOversizeLimits.Item2))
                res = false;
            else if ((oversize.Extra < _extraOversizeLimits.Item1) || (oversize.Extra > _extraOversizeLimits.Item2))
                res = false;
            if (!res)
            {
                _errorSb.AppendLine(@"Помилкове значення негаритності " + addErrorMsg);
            }
            return res;
        }

        /// <summary>
        /// Always resets the user's payment rate and empty-mileage coefficient to 0 and reports
        /// nothing.
        /// </summary>
        private void ValidateSpecialRateAndFix(ConsLight cons)
        {
            cons.SpecialRate.UserRatePaymentUseWagon = 0;
            cons.SpecialRate.UserCoeffEmptyWagonMileage = 0;
        }
        #endregion
    }
}
