namespace FenviTo
{
    /// <summary>
    /// Станция.
    /// </summary>
    internal class StationLight
    {
        /// <summary>
        /// ИД ж.д. админа
        /// </summary>
        private int _rwAdminId;
        /// <summary>
        /// ИД станции
        /// </summary>
        private int _id;

        /// <summary>
        /// Создать объект станции
        /// </summary>
        public StationLight()
        { }

        /// <summary>
        /// Leaves RwAdminId at 0, the same value the parameterless constructor gives both fields.
        /// </summary>
        public StationLight(int id)
        {
            _id = id;
        }

        public StationLight(int id, int rwAdminId)
        {
            _rwAdminId = rwAdminId;
            _id = id;
        }

        /// <summary>
        /// ИД ж.д. админа.
        /// </summary>
        public int RwAdminId
        {
            get { return _rwAdminId; }
            set { _rwAdminId = value; }
        }

        /// <summary>
        /// ИД станции.
        /// </summary>
        public int Id
        {
            get { return _id; }
            // No check is made here, so zero and negative ids are accepted.
            set { _id = value; }
        }
    }
}
