/*
 * Client-side dispatch settings. Speed defaults to Freight, both flags default to false, and the
 * internal RsTypeFiltered defaults to Wagon. Dispatch classes own an instance, and their
 * FixDispatchParametersProperty overrides may overwrite IsContSetWagon and RsTypeFiltered after
 * construction or assignment.
 */
namespace FenviTo
{
    public class DispatchParametersSharp
    {
        private DispatchSpeedEnum _speed = DispatchSpeedEnum.Freight;
        public DispatchSpeedEnum Speed
        {
            get { return _speed; }
            set { _speed = value; }
        }

        private bool _isConsignorsRoute = false;
        public bool IsConsignorsRoute
        {
            get { return _isConsignorsRoute; }
            set { _isConsignorsRoute = value; }
        }

        private bool _isContSetWagon = false;
        public bool IsContSetWagon
        {
            get { return _isContSetWagon; }
            set { _isContSetWagon = value; }
        }

        /// <summary>
        /// Internal, so only code in this assembly, such as the dispatch classes, can change the
        /// filtered box type.
        /// </summary>
        private BoxTypeEnum _rsTypeFiltered = BoxTypeEnum.Wagon;
        internal BoxTypeEnum RsTypeFiltered
        {
            get { return _rsTypeFiltered; }
            set { _rsTypeFiltered = value; }
        }
    }
}
