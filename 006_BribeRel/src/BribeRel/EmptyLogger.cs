namespace BribeRel
{
    public class EmptyLogger : IBribeRel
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

        public uint LogFlags { get; set; }
        public string LastErrorMessage { get { return string.Empty; } }
    }
}
