/*
 * Names the sender, recipient and forwarder a special rate applies to, each as a label and code;
 * code 0 with the catch-all label stands for any party.
 */
using System.Collections.Generic;

namespace TMCalcExtended
{
  internal class ConsSpecialRateLight
  {
    private KeyValuePair<string, int> _sender = new KeyValuePair<string, int>(" <<<  Будь-який  >>>", 0);
    public KeyValuePair<string, int> Sender { get { return _sender; } set { _sender = value; } }
    private KeyValuePair<string, int> _recipient = new KeyValuePair<string, int>(" <<<  Будь-який  >>>", 0);
    public KeyValuePair<string, int> Recipient { get { return _recipient; } set { _recipient = value; } }
    private KeyValuePair<string, int> _forwarder = new KeyValuePair<string, int>(" <<<  Будь-який  >>>", 0);
    public KeyValuePair<string, int> Forwarder { get { return _forwarder; } set { _forwarder = value; } }

    public bool IsDefault()
    {
      // Only the codes are checked, so a changed label with code 0 still counts as default.
      return _sender.Value == 0 && _recipient.Value == 0 && _forwarder.Value == 0;
    }

    public override string ToString()
    {
      return IsDefault() ? "Не вказані" : "Вказані";
    }
  }
}
