/*
 * Holds a single BaseProxy, created lazily under a lock on first Instance access; Init is an empty
 * hook that subclasses can override.
 */
namespace valsano.Core
{
    public class BaseProxy
    {
        private static BaseProxy _instance;
        private static object _instance_lock_obj = new object();
        protected BaseProxy()
        {
        }
        public static BaseProxy Instance
        {
            get
            {
                lock (_instance_lock_obj)
                {
                    if (_instance == null)
                    {
                        _instance = new BaseProxy();
                    }
                }
                return _instance;
            }
        }
        public virtual void Init()
        {
        }
    }
}
