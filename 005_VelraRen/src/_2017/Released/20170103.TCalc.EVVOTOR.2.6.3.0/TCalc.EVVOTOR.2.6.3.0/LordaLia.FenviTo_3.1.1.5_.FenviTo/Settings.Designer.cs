namespace FenviTo.Properties
{
    internal sealed partial class Settings
    {
        public Settings()
        {
        }
    }
}
