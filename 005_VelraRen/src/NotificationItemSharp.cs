namespace FenviTo
{
    /// <summary>
    /// Нотификация расчета.
    /// </summary>
    public class NotificationItemSharp
    {
        // Категория
        private NotificationCategoryEnum _category;

        // Код сообщения нотификации.
        private string _messageCode = string.Empty;

        // Текст сообщения нотификации.
        private string _messageText = string.Empty;

        // Описание сообщения нотификации.
        private string _description = string.Empty;

        /// <summary>
        /// Категория.
        /// </summary>
        public NotificationCategoryEnum Category
        {
            // Category is the enum's zero value until assigned.
            get { return _category; }
            internal set
            {
                _category = value;
            }
        }

        /// <summary>
        /// Код сообщения нотификации.
        /// </summary>
        public string MessageCode
        {
            // Code, text and description start as empty strings rather than null; the internal
            // setters do not reject null.
            get { return _messageCode; }
            internal set
            {
                _messageCode = value;
            }
        }

        /// <summary>
        /// Текст сообщения нотификации.
        /// </summary>
        public string MessageText
        {
            get { return _messageText; }
            internal set
            {
                _messageText = value;
            }
        }

        /// <summary>
        /// Описание сообщения нотификации.
        /// </summary>
        public string Description
        {
            get { return _description; }
            internal set
            {
                _description = value;
            }
        }
    }
}
