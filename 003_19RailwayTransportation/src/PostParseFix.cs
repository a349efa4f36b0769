namespace TMCalcExtended
{
    /// <summary>
    /// Класс исправлений, что бы обойти что-либо
    /// </summary>
    internal class PostParseFix
    {
        /// <summary>
        /// Исправление объекта транспортного ресурса
        /// </summary>
        /// <param name="cons">Объект транспортного ресурса</param>
        public static void FixCons(ConsLight cons)
        {
        }
    }
}
