/*
 * Holds the other calculation conditions: sender, recipient and forwarder picked from a reference
 * list, plus two user-entered values. It also reports whether any party was picked.
 */
using System.Collections.Generic;

namespace FenviTo
{
    class ConsSpecialRateLight
    {
        /// <summary>
        /// All three parties start with the placeholder label and id 0. The id, not the label, is
        /// what marks a party as not chosen.
        /// </summary>
        KeyValuePair<string, int> _sender = new KeyValuePair<string, int>(" <<<  Будь-який  >>>", 0);
        KeyValuePair<string, int> _recipient = new KeyValuePair<string, int>(" <<<  Будь-який  >>>", 0);
        KeyValuePair<string, int> _forwarder = new KeyValuePair<string, int>(" <<<  Будь-який  >>>", 0);
        /// <summary>
        /// Both user values start at 0 and do not affect IsDefault or ToString.
        /// </summary>
        float _userRatePaymentUseWagon;
        float _userCoeffEmptyWagonMileage;

        #region Properties
        /// <summary>
        /// Отправитель (из справочника)
        /// </summary>
        public KeyValuePair<string, int> Sender
        {
            get
            {
                return _sender;
            }

            set
            {
                _sender = value;
            }
        }

        /// <summary>
        /// Получатель (из справочника)
        /// </summary>
        public KeyValuePair<string, int> Recipient
        {
            get
            {
                return this._recipient;
            }

            set
            {
                this._recipient = value;
            }
        }

        /// <summary>
        /// Экспедитор (из справочника)
        /// </summary>
        public KeyValuePair<string, int> Forwarder
        {
            get
            {
                return this._forwarder;
            }

            set
            {
                this._forwarder = value;
            }
        }

        public float UserRatePaymentUseWagon
        {
            get
            {
                return this._userRatePaymentUseWagon;
            }

            set
            {
                this._userRatePaymentUseWagon = value;
            }
        }

        public float UserCoeffEmptyWagonMileage
        {
            get
            {
                return this._userCoeffEmptyWagonMileage;
            }

            set
            {
                this._userCoeffEmptyWagonMileage = value;
            }
        }
        #endregion
        /// <summary>
        /// Only ids are checked, so a party with a changed label but id 0 still counts as default.
        /// For example, sender 0, recipient 57 and forwarder 0 is not default, and ToString then
        /// returns "Вказані".
        /// </summary>
        public bool IsDefault()
        {
            return Sender.Value == 0 && Recipient.Value == 0 && Forwarder.Value == 0;
        }

        public override string ToString()
        {
            if (!IsDefault())
                return "Вказані";
            return "Не вказані";
        }
    }
}
