/*
 * Implements ILogger as a no-op: both Save overloads and Dispose do nothing, and LastErrorMessage
 * is always empty.
 */
namespace BribeRel
{
    public class EmptyLogger : ILogger
    {
        public void Save(uint flag, string errMessage)
        {
           
        }

        public void Save(string errMessage)
        {
            
        }

        public void Dispose()
        {
            
        }

        /// <summary>
        /// Stored as assigned but never read, since neither Save overload checks it.
        /// </summary>
        public uint LogFlags { get; set; }
        public string LastErrorMessage { get { return string.Empty; } }
    }
}
