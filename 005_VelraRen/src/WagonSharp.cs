using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenviTo
{
    /// <summary>
    /// Данные о вагоне.
    /// </summary>
    public class WagonSharp : BoxBaseSharp
    {
        // Количество осей у вагона
        private int _axis;

        // Количество приставок
        private int _escortCount;

        // Признак подмены
        private SubstitutionEnum _substitution;

        //Масса оборудования
        private float _equipmentWeight;

        // Габаритность оборудования
        private OversizeSharp _equipOversize = new OversizeSharp();

        // Габаритность вагона
        private OversizeSharp _wagonOversize = new OversizeSharp();

        // Применение вагона
        private PurposeWagonUsing _purposeWagonUsing = PurposeWagonUsing.WithCargo;

        // Пустой ли вагон
        private bool _wagonAdditional;

        // Контейнера для перевозки
        private List<ContainerSharp> _containers = new List<ContainerSharp>();

        /// <summary>
        /// Конструктор.
        /// </summary>
        public WagonSharp()
        {
        }

        /// <summary>
        /// Количество осей у вагона.
        /// </summary>
        public int Axis
        {
            get
            {
                return _axis;
            }

            set
            {
                _axis = value;
            }
        }

        /// <summary>
        /// Количество приставок.
        /// </summary>
        public int EscortCount
        {
            get
            {
                return _escortCount;
            }

            set
            {
                _escortCount = value;
            }
        }

        /// <summary>
        /// Признак подмены.
        /// </summary>
        public SubstitutionEnum Substitution
        {
            get
            {
                return _substitution;
            }

            set
            {
                _substitution = value;
            }
        }

        /// <summary>
        /// Масса оборудования.
        /// </summary>
        public float EquipmentWeight
        {
            // Float, like CargoWeight in the calculation result.
            get
            {
                return _equipmentWeight;
            }

            set
            {
                _equipmentWeight = value;
            }
        }

        /// <summary>
        /// Габаритность оборудования.
        /// </summary>
        public OversizeSharp EquipOversize
        {
            // Each wagon gets its own two OversizeSharp objects, so changing the equipment one
            // does not touch the wagon one.
            get
            {
                return _equipOversize;
            }

            set
            {
                _equipOversize = value;
            }
        }

        /// <summary>
        /// Габаритность вагона.
        /// </summary>
        public OversizeSharp WagonOversize
        {
            get
            {
                return _wagonOversize;
            }

            set
            {
                _wagonOversize = value;
            }
        }

        /// <summary>
        /// Применение вагона.
        /// </summary>
        public PurposeWagonUsing PurposeWagonUsing
        {
            get
            {
                return _purposeWagonUsing;
            }

            set
            {
                _purposeWagonUsing = value;
            }
        }
        
        /// <summary>
        /// Пустой ли вагон.
        /// </summary>
        public bool WagonAdditional
        {
            get
            {
                return _wagonAdditional;
            }

            set
            {
                _wagonAdditional = value;
            }
        }

        /// <summary>
        /// Контейнера для перевозки.
        /// </summary>
        public List<ContainerSharp> Containers
        {
            // IsLoaded reads Containers.Count, so the list must not be null when it is called; the
            // public setter does not stop null.
            get
            {
                return _containers;
            }

            set
            {
                _containers = value;
            }
        }

        /// <summary>
        /// Клонирование объекта.
        /// </summary>
        /// <returns>Возвращает клонированный экземпляр объекта.</returns>
        public WagonSharp Clone()
        {
            WagonSharp clone = null;

            // Создаем копию вагона.
            using (System.IO.MemoryStream memStream = new System.IO.MemoryStream())
            {
                DataContractSerializer ser = new DataContractSerializer(typeof(WagonSharp));

                // The serialization round trip gives a deep copy, so containers and oversize
                // objects in the clone are new instances. Every type reached, base and containers
                // included, must be serializable by DataContractSerializer.
                ser.WriteObject(memStream, this);
                // The write leaves the position at the end, so rewind before reading.
                memStream.Position = 0;
                clone = (WagonSharp)ser.ReadObject(memStream);
            }

            return clone;
        }

        /// <summary>
        /// Содержит ли груз. (Погружен ли агрегат).
        /// </summary>
        /// <returns>true - содержит груз, false - не содержит груз/агрегат</returns>
        public bool IsLoaded()
        {
            // A wagon counts as loaded with at least one container even when the cargo weight is
            // zero.
            if (GetCargoTotalWeight() > 0 || _containers.Count > 0)
                return true;
            return false;
        }
    }
}
