/*
 * Resolves the shared IVLabObject from the container and attaches four listeners, which forward
 * create, create-by-type, destroy and destroy-all requests to LabObjectFactory.
 */
using Autofac;
using NDVLab;

namespace VLabObjectMgr
{
    /// <summary>
    /// 启动：Unity 程序在 Lua 脚本运行前调用一次，把 CVLabObject 的监听交给 LabObjectFactory
    /// </summary>
    public static class VLabObjectMgrStartup
    {
        public static void Start()
        {
            IVLabObject labObject = DependencyInjection.Container.Resolve<IVLabObject>();
            labObject.AddListenerOnCreateLabObject((guid, id, type, jsonData) =>
            {
                // The listener receives (guid, id, type, jsonData) but hands type before id to the
                // factory, with no callback. It returns the guid it was given, whatever the
                // factory does.
                LabObjectFactory.CreateObject(guid, type, id, jsonData, null);
                return guid;
            });
            labObject.AddListenerOnCreateLabObjecByType((guid, id, type, jsonData) =>
            {
                LabObjectFactory.CreateObjectByType(guid, type, id, jsonData, null);
                return guid;
            });
            labObject.AddListenerOnDestroyLabObject(LabObjectFactory.DestroyLabObject);
            labObject.AddListenerOnDestroyAllLabObject(LabObjectFactory.DestroyAllLabObject);
        }
    }
}
