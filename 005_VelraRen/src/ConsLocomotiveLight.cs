/*
 * Holds the declared locomotive type as a label and id pair, defaulting to id 1 with an empty
 * label.
 */
using System.Collections.Generic;

namespace FenviTo
{
    class ConsLocomotiveLight
    {
        KeyValuePair<string, int> _declaredType = new KeyValuePair<string, int>(string.Empty, 1);

        public KeyValuePair<string, int> DeclaredType
        {
            get { return _declaredType; }
            set { _declaredType = value; }
        }
    }
}
