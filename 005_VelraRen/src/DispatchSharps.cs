/*
 * Defines the concrete dispatch kinds built on DispatchSharp. There are two container families,
 * large and middle, each with a loaded root and an empty subclass, and one wagon family with a
 * loaded root and empty, clutch and cargo-set subclasses. Each class returns fixed display text
 * and its own DispatchTypeIdEnum, while DispatchBaseType is declared once per family root and
 * inherited below it. Parameterless constructors chain with null, which keeps the default
 * DispatchParametersSharp; otherwise the caller's object is adopted, and
 * FixDispatchParametersProperty runs on the result. The wagon overrides force RsTypeFiltered to
 * Wagon and IsContSetWagon to false, while the container overrides change nothing.
 */
#region перевозки в контейнерах
namespace FenviTo
{
    /// <summary>
    /// Загрузки порожних контейнеров для работы буд-то на них груз
    /// </summary>
    public class DispatchContainerLargeEmpty : DispatchContainerLargeLoad
    {
        /// <summary>
        /// Fixed Ukrainian display name. DispatchBaseType is not overridden in this class, so this
        /// empty-container kind reports the Containerload base type inherited from
        /// DispatchContainerLargeLoad.
        /// </summary>
        public override string Name
        {
            get { return "Порожні контейнери (Великотонажні)"; }
        }
        public override string Description
        {
            get { return "Перегон порожніх великотонажні контейнерів"; }
        }

        public override DispatchTypeIdEnum DispatchTypeId
        {
            get { return DispatchTypeIdEnum.ContainerLargeEmpty; }
        }

        /// <summary>
        /// Chains with null, so the instance created by the DispatchSharp field initializer stays
        /// in place as the parameters object.
        /// </summary>
        public DispatchContainerLargeEmpty()
            : this(null)
        { }

        /// <summary>
        /// The base constructor already adopts non-null parameters and calls
        /// FixDispatchParametersProperty. That call dispatches virtually to this class's override
        /// before this body runs. The body then repeats both steps, so the override runs twice per
        /// construction.
        /// </summary>
        protected DispatchContainerLargeEmpty(DispatchParametersSharp parameters)
            : base(parameters)
        {
            if (parameters != null)
                _dispatchParams = parameters;
            FixDispatchParametersProperty();
        }

        /// <summary>
        /// Leaves every parameter as supplied, so RsTypeFiltered keeps its Wagon default or
        /// whatever the caller's object carries. Nothing is enforced here at construction or when
        /// the DispatchParameters setter reassigns the object.
        /// </summary>
        internal override void FixDispatchParametersProperty()
        {
        }
    }

	/// <summary>
	/// Перевезення пустих контейнерів середньотонажних
	/// </summary>
    public class DispatchContainerMiddleEmpty : DispatchContainerMiddleLoad
    {
        public override string Name
        {
            get { return "Порожні контейнери (Середньотонажні)"; }
        }
        public override string Description
        {
            get { return "Перегон порожніх середньотонажних контейнерів"; }
        }

        public override DispatchTypeIdEnum DispatchTypeId
        {
            get { return DispatchTypeIdEnum.ContainerMiddleEmpty; }
        }

        public DispatchContainerMiddleEmpty()
            : this(null)
        { }

        /// <summary>
        /// Follows the same construction sequence as the large empty kind, but goes through
        /// DispatchContainerMiddleLoad's public constructor.
        /// </summary>
        protected DispatchContainerMiddleEmpty(DispatchParametersSharp parameters)
            : base(parameters)
        {
            if (parameters != null)
                _dispatchParams = parameters;
            FixDispatchParametersProperty();
        }

        internal override void FixDispatchParametersProperty()
        {
        }
    }

    /// <summary>
    /// Перевезення з використанням контейнерів великотоннажних груженіх або пустих
    /// </summary>
    public class DispatchContainerLargeLoad : DispatchSharp
    {
        public override string Name
        {
            get { return "Контейнерна (Великотонажні)"; }
        }
        public override string Description
        {
            get { return "Використовуються тільки великотонажні контейнери"; }
        }

        public override DispatchTypeIdEnum DispatchTypeId
        {
            get { return DispatchTypeIdEnum.ContainerLargeLoad; }
        }

        /// <summary>
        /// Declared at the family root, so both the loaded and the empty large-container kinds
        /// report Containerload through this property.
        /// </summary>
        public override DispatchBaseTypeEnum DispatchBaseType
        {
            get
            {
                return DispatchBaseTypeEnum.Containerload;
            }
        }

        public DispatchContainerLargeLoad()
            : this(null)
        { }
        /// <summary>
        /// Public, so callers can pass their own DispatchParametersSharp. The object is stored by
        /// reference, so later changes made through the caller's variable are visible here. Null
        /// keeps the default instance.
        /// </summary>
        public DispatchContainerLargeLoad(DispatchParametersSharp parameters)
        {
            if (parameters != null)
                _dispatchParams = parameters;
            FixDispatchParametersProperty();
        }

        internal override void FixDispatchParametersProperty()
        {
        }
    }

	/// <summary>
	/// Перевезення груженіх контейнерів середньотонажних
	/// </summary>
    public class DispatchContainerMiddleLoad : DispatchSharp
    {
        public override string Name
        {
            get { return "Контейнерна (Середньотонажна)"; }
        }
        public override string Description
        {
            get { return "Використовуються тількі середньо та мало тонажні контейнери"; }
        }

        public override DispatchTypeIdEnum DispatchTypeId
        {
            get { return DispatchTypeIdEnum.ContainerMiddleLoad; }
        }

        /// <summary>
        /// The middle family shares the Containerload base type with the large family; only the
        /// type id and the text tell them apart.
        /// </summary>
        public override DispatchBaseTypeEnum DispatchBaseType
        {
            get { return DispatchBaseTypeEnum.Containerload; }
        }

        public DispatchContainerMiddleLoad()
            : this(null)
        { }
        public DispatchContainerMiddleLoad(DispatchParametersSharp parameters)
        {
            if (parameters != null)
                _dispatchParams = parameters;
            FixDispatchParametersProperty();
        }

        internal override void FixDispatchParametersProperty()
        {
        }
    }
}
#endregion

#region загрузка вагонов
namespace FenviTo
{
	/// <summary>
	/// Перевозка вагонов с грызом по любому направлении
	/// </summary>
    public class DispatchWagonLoadSharp : DispatchSharp
    {
        public override string Name
        {
            get { return "Повагонна"; }
        }
        public override string Description
        {
            get { return "Базова для всіх видів повагонних перевезень"; }
        }

        public override DispatchTypeIdEnum DispatchTypeId
        {
            get { return DispatchTypeIdEnum.WagonLoad; }
        }

        /// <summary>
        /// Wagonload base type, inherited unchanged by the empty, clutch and cargo-set subclasses.
        /// </summary>
        public override DispatchBaseTypeEnum DispatchBaseType
        {
            get { return DispatchBaseTypeEnum.Wagonload; }
        }
        
        public DispatchWagonLoadSharp()
            : this(null)
        { }
        /// <summary>
        /// The override runs after the parameters are adopted, so the caller's object is
        /// overwritten in place. For example, an object passed with IsContSetWagon = true comes
        /// back with false, and the caller holding the same reference sees that change.
        /// </summary>
        public DispatchWagonLoadSharp(DispatchParametersSharp parameters)
        {
            if (parameters != null)
                _dispatchParams = parameters;
            FixDispatchParametersProperty();
        }

        /// <summary>
        /// Also runs from the DispatchParameters setter, so replacing the parameters later
        /// re-applies these two values. Speed and IsConsignorsRoute are left as given.
        /// </summary>
        internal override void FixDispatchParametersProperty()
        {
            _dispatchParams.RsTypeFiltered = BoxTypeEnum.Wagon;
            _dispatchParams.IsContSetWagon = false;
        }        
    }

	/// <summary>
	/// Перевезення вагонів порожніх
	/// </summary>
    public class DispatchWagonEmptySharp : DispatchWagonLoadSharp
    {
        public override string Name
        {
            get { return "Порожні вагони з/під вантажу"; }
        }
        public override string Description
        {
            get { return "Будь-які вагони (окрім користувацьких) під погрузку/з развантаження, з/в ремонт, нові, на лом"; }
        }

        /// <summary>
        /// Only the type id and text differ from the parent; the Wagonload base type is inherited.
        /// </summary>
        public override DispatchTypeIdEnum DispatchTypeId
        {
            get { return DispatchTypeIdEnum.WagonEmpty; }
        }

        public DispatchWagonEmptySharp()
            : this(null)
        {}

        /// <summary>
        /// Private, so the only way in is the parameterless constructor passing null. The base
        /// constructor then applies this override to the default parameters.
        /// </summary>
        private DispatchWagonEmptySharp(DispatchParametersSharp parameters)
            : base(parameters)
        {
            if (parameters != null)
                _dispatchParams = parameters;
            FixDispatchParametersProperty();
        }

        /// <summary>
        /// Sets the same two values as the parent override in the opposite order. This makes no
        /// difference because the two fields are independent.
        /// </summary>
        internal override void FixDispatchParametersProperty()
        {
            _dispatchParams.IsContSetWagon = false;
            _dispatchParams.RsTypeFiltered = BoxTypeEnum.Wagon;
        }
    }

    /// <summary>
	/// Перевозка замаштабного груза
	/// </summary>
    public class DispatchWagonClutchSharp : DispatchWagonLoadSharp
    {
        public override string Name
        {
            get { return "Зчепи та транспортери (негабаритний вантаж)"; }
        }
        public override string Description
        {
            get { return "Перевезення з негабаритнми вантажем що потребує вагон з рамою"; }
        }

        public override DispatchTypeIdEnum DispatchTypeId
        {
            get { return DispatchTypeIdEnum.WagonClutch; }
        }

        public DispatchWagonClutchSharp()
            : this(null)
        { }
        /// <summary>
        /// Public, unlike the empty-wagon constructor, so callers can supply parameters. The base
        /// constructor and this body each adopt them and run the override.
        /// </summary>
        public DispatchWagonClutchSharp(DispatchParametersSharp parameters)
            : base(parameters)
        {
            if (parameters != null)
                _dispatchParams = parameters;
            FixDispatchParametersProperty();
        }

        internal override void FixDispatchParametersProperty()
        {
            _dispatchParams.IsContSetWagon = false;
            _dispatchParams.RsTypeFiltered = BoxTypeEnum.Wagon;
        }
    }

	/// <summary>
	/// Вагоны разного груза
	/// не используется
	/// </summary>
    public class DispatchWagonCargoSetSharp : DispatchWagonLoadSharp
    {
        public override string Name
        {
            get { return "Збірна"; }
        }
        public override string Description
        {
            get { return "Один вагон з різними вантажами"; }
        }

        public override DispatchTypeIdEnum DispatchTypeId
        {
            get { return DispatchTypeIdEnum.WagonCargoSet; }
        }

        public DispatchWagonCargoSetSharp()
            : this(null)
        { }
        /// <summary>
        /// Does not call FixDispatchParametersProperty itself. The DispatchWagonLoadSharp
        /// constructor has already run this override through virtual dispatch, so the wagon values
        /// are still enforced.
        /// </summary>
        private DispatchWagonCargoSetSharp(DispatchParametersSharp parameters)
            : base(parameters)
        {
            if (parameters != null)
                _dispatchParams = parameters;
        }

        internal override void FixDispatchParametersProperty()
        {
            _dispatchParams.RsTypeFiltered = BoxTypeEnum.Wagon;
            _dispatchParams.IsContSetWagon = false;
        }
    }
}
#endregion
