namespace FenviTo
{
    /// <summary>
    /// Класс представляет собой назначение вагона и его применимость.
    /// </summary>
    public class DispatchWagonUsingSharp
    {
        // Назначение вагона
        private PurposeWagonUsing _purpose = PurposeWagonUsing.WithCargo;

        // Применимые для вагона назначения
        private PurposeWagonUsing _availalblePurposes = PurposeWagonUsing.WithCargo;

        // Дополнительные применимые назначения вагона
        private PurposeWagonUsing _additionalAvailalblePurposes = PurposeWagonUsing.WithCargo;

        /// <summary>
        /// Назначение вагона
        /// </summary>
        public PurposeWagonUsing Purpose
        {
            get
            {
                return _purpose;
            }
            set
            {
                // The value is masked with the purposes available at the moment of assignment, so
                // set AvailalblePurposes first. Bits outside it are dropped, and changing
                // AvailalblePurposes later does not re-mask Purpose.
                _purpose = value & AvailalblePurposes;
            }
        }

        /// <summary>
        /// Применимые для вагона назначения
        /// </summary>
        public PurposeWagonUsing AvailalblePurposes
        {
            get
            {
                return _availalblePurposes;
            }
            set
            {
                _availalblePurposes = value;
            }
        }
        
        /// <summary>
        /// Дополнительные применимые назначения вагона
        /// </summary>
        public PurposeWagonUsing AdditionalAvailalblePurposes
        {
            get
            {
                return _additionalAvailalblePurposes;
            }
            set
            {
                _additionalAvailalblePurposes = value;
            }
        }

        /// <summary>
        /// Клонирование объекта.
        /// </summary>
        /// <returns>Экземпляр объекта.</returns>
        public DispatchWagonUsingSharp Clone()
        {
            // MemberwiseClone copies shallowly, but all three fields are enum values, so the clone
            // shares no state with the original.
            return (DispatchWagonUsingSharp)this.MemberwiseClone();
        }
    }
}
