/*
 * Holds the locomotive's declared type as a label and integer code, starting with an empty label
 * and code 1.
 */
using System.Collections.Generic;

namespace TMCalcExtended
{
  internal class ConsLocomotiveLight
  {
    private KeyValuePair<string, int> _declaredType = new KeyValuePair<string, int>(string.Empty, 1);
    public KeyValuePair<string, int> DeclaredType { get { return _declaredType; } set { _declaredType = value; } }
  }
}
