using System.Runtime.Serialization;

namespace LordaLia.Tariff.TariffProviderContracts
{
	[DataContract]
	public class Station
	{
        /// <summary>
        /// The private constructor and setters mean code cannot create or change a station without
        /// an id. The serializer can still fill both members.
        /// </summary>
        private Station() { }

        /// <summary>
        /// Создать станцию с указанным кодом ЕСР
        /// </summary>
        /// <param name="id">Код ЕСР</param>
		public Station(int id)
		{
			// RwAdminId stays 0 with this constructor.
			_id = id;
		}

        /// <summary>
        /// Создать станцию с указанным кодом ЕСР и кодом РЖД управляющим маршрутом
        /// </summary>
        /// <param name="id">Код ЕСР</param>
		/// <param name="rwAdminId">Код РЖД управляющий маршрутом</param>
		public Station(int id, int rwAdminId)
		{
			_id = id;
			_rwAdminId = rwAdminId;
		}

		private int _id = 0;
		/// <summary>
		/// Код ECР станции назначения
		/// </summary>
		[DataMember]
		public int Id
		{
			get { return _id; }
            private set { _id = value; }
		}

		private int _rwAdminId = 0;
		/// <summary>
		/// Код РЖД управляющего отделения
		/// </summary>
		[DataMember]
		public int RwAdminId
		{
			get { return _rwAdminId; }
            private set { _rwAdminId = value; }
		}
	}
}
