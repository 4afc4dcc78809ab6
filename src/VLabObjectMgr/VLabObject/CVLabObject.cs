/*
 * Singleton, registered through Autofac, that holds one handler for each lab object create or
 * destroy operation, for VLabObjectMgrForLua to call.
 */
namespace VLabObjectMgr
{
    [Autofac.RegisterAttribute]
    class CVLabObject : Singleton<CVLabObject>, IVLabObject
    {
        public OnCreateLabObject CreateObjectCallback;
        public OnCreateLabObjectByType CreateObjectByTypeCallback;
        public OnDestroyAllLabObject DestroyAllLabObjectCallback;
        public OnDestroyLabObject DestroyLabObjectCallback;

        /// <summary>
        /// Assigns the handler on Instance, so a later call replaces the earlier handler rather
        /// than adding to it.
        /// </summary>
        public void AddListenerOnCreateLabObject(OnCreateLabObject callback)
        {
            Instance.CreateObjectCallback = callback;
        }

        public void AddListenerOnCreateLabObjecByType(OnCreateLabObjectByType callback)
        {
            Instance.CreateObjectByTypeCallback = callback;
        }

        public void AddListenerOnDestroyAllLabObject(OnDestroyAllLabObject callback)
        {
            Instance.DestroyAllLabObjectCallback = callback;
        }

        public void AddListenerOnDestroyLabObject(OnDestroyLabObject callback)
        {
            Instance.DestroyLabObjectCallback = callback;
        }
    }
}
