/*
 * One message attached to a calculation result through the CalcNotifications lists. It holds an
 * integer category, a code, text, a description and a justification.
 */
using System.Runtime.Serialization;

namespace LordaLia.Tariff.TariffProviderContracts
{
	[DataContract]
    public class NotificationItem
    {
        private int _category;
		[DataMember]
        public int Category
        {
            get { return _category; }
            set { _category = value; }
        }

        /// <summary>
        /// The string members start empty rather than null on construction. A deserialized item may
        /// still hold null where the incoming data lacks a member, since field initializers are
        /// skipped then.
        /// </summary>
        private string _messageCode = string.Empty;
		[DataMember]
        public string MessageCode
        {
            get { return _messageCode; }
            set { _messageCode = value; }
        }

		private string _messageText = string.Empty;
		[DataMember]
		public string MessageText
		{
			get { return _messageText; }
			set { _messageText = value; }
		}

        private string _description = string.Empty;
		[DataMember]
        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        private string _justification = string.Empty;
        [DataMember]
        public string Justification
        {
            get { return _justification; }
            set { _justification = value; }
        }
    }
}
