/*
 * Base for result units: a comment and a child group, both null until set internally.
 */
namespace FenviTo
{
    public class LogUnitResultCom : ILogUnitResultCom
    {
        public string Comment { get; internal set; }
        public LogUnitChildsCom Childs { get; internal set; }
    }
}
