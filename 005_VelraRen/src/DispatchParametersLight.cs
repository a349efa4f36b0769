/*
 * Holds dispatch options: speed, a return flag, a filtered rolling stock type and three yes/no
 * switches, along with a way to copy them.
 */
using System.Collections.Generic;

namespace FenviTo
{
    class DispatchParametersLight
    {
        /// <summary>
        /// Speed and _rsTypeFiltered default to id 1 and the return flag to id 0, each with an
        /// empty label.
        /// </summary>
        KeyValuePair<string, int> _speed = new KeyValuePair<string, int>(string.Empty, 1);

        KeyValuePair<string, int> _isComeback = new KeyValuePair<string, int>(string.Empty, 0);

        KeyValuePair<string, int> _rsTypeFiltered = new KeyValuePair<string, int>(string.Empty, 1);

        bool _isConsignorsRoute;

        bool _isAfterDeconcentration;

        bool _isContSetWagon;

        public KeyValuePair<string, int> Speed
        {
            get { return _speed; }
            set { _speed = value; }
        }

        public bool IsConsignorsRoute
        {
            get { return _isConsignorsRoute; }
            set { _isConsignorsRoute = value; }
        }

        public bool IsAfterDeconcentration
        {
            get { return _isAfterDeconcentration; }
            set { _isAfterDeconcentration = value; }
        }

        internal KeyValuePair<string, int> IsComeback
        {
            get { return _isComeback; }
            set { _isComeback = value; }
        }

        public bool IsContSetWagon
        {
            get { return _isContSetWagon; }
            set { _isContSetWagon = value; }
        }

        /// <summary>
        /// MemberwiseClone makes a shallow copy. That copy shares no mutable state with the
        /// original, because every field is a bool or a KeyValuePair of string and int.
        /// </summary>
        public DispatchParametersLight Clone()
        {
            return (DispatchParametersLight)MemberwiseClone();
        }
    }
}
