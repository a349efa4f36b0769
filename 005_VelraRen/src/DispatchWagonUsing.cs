
/*
 * Holds a dispatch's chosen wagon Purpose and the purpose masks for regular and additional wagons.
 * Purpose is filtered through AvailalblePurposes when it is set, so the mask must be assigned
 * first; changing the mask later does not re-filter a stored Purpose.
 */
namespace FenviTo
{
    internal class DispatchWagonUsingInner
    {
        private PurposeWagonUsing _additionalAvailalblePurposes;
        public PurposeWagonUsing Purpose
        {
            get
            {
                return _purpose;
            }
            set
            {
                // Drops any bits that are not in AvailalblePurposes.
                _purpose = value & AvailalblePurposes;
            }
        }

        public PurposeWagonUsing AvailalblePurposes
        {
            get { return _availalblePurposes; }
            set { _availalblePurposes = value; }
        }

        public PurposeWagonUsing AdditionalAvailalblePurposes
        {
            get { return _additionalAvailalblePurposes; }
            set { _additionalAvailalblePurposes = value; }
        }

        /// <summary>
        /// All three fields are enum values, so the copy changes independently of the original.
        /// </summary>
        public DispatchWagonUsingInner Clone()
        {
            return (DispatchWagonUsingInner)MemberwiseClone();
        }

        private PurposeWagonUsing _purpose = PurposeWagonUsing.WithCargo;
        private PurposeWagonUsing _availalblePurposes = PurposeWagonUsing.WithCargo;
    }
}
