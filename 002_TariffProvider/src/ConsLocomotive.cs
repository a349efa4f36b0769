using System.Runtime.Serialization;

namespace LordaLia.Tariff.TariffProviderContracts
{
    /// <summary>
    /// Empty is 0 and every other value is a distinct power of two, so a cast can combine them, but
    /// the enum is not marked Flags.
    /// </summary>
    public enum DispatchLocomotiveEnum
    {
        Empty = 0,

        /// <summary>
        /// Локомотив тяни грузы, выбор зависит от списка типов подвижного состава
        /// </summary>
        Default = 1,

        /// <summary>
        /// Локомотив отправителя
        /// </summary>
        OwnDiesel = 2,

        /// <summary>
        /// Локомотив отправителя
        /// </summary>
        OwnElectric = 4,

        /// <summary>
        /// Локомотив РЖД
        /// </summary>
        RwLocomotive = 8,

        /// <summary>
        /// Локомотив РЖД
        /// </summary>
        RwDiesel = 16,

        /// <summary>
        /// Локомотив РЖД
        /// </summary>
        RwElectric = 32
    }

    [DataContract]
    public class ConsLocomotive
    {
        /// <summary>
        /// Default applies only when built in code. DataContractSerializer skips field
        /// initializers, so a payload without DeclaredType gives Empty.
        /// </summary>
        DispatchLocomotiveEnum _declaredType = DispatchLocomotiveEnum.Default;
        [DataMember]
        public DispatchLocomotiveEnum DeclaredType
        {
            get { return _declaredType; }
            set { _declaredType = value; }
        }
    }
}
