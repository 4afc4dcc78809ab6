/*
 * Declares the contract for registering a single create or destroy handler, and the delegate
 * shapes those handlers use: create handlers return a string, and destroy handlers return the ids
 * they removed.
 */
using LitJson;

namespace VLabObjectMgr
{
    public interface IVLabObject
    {
        void AddListenerOnCreateLabObject(OnCreateLabObject callback);
        void AddListenerOnCreateLabObjecByType(OnCreateLabObjectByType callback);
        void AddListenerOnDestroyLabObject(OnDestroyLabObject callback);
        void AddListenerOnDestroyAllLabObject(OnDestroyAllLabObject callback);
    }
    public delegate string OnCreateLabObject(string guid, string id, int type, JsonData jsonData);
    public delegate string OnCreateLabObjectByType(string guid, string id, int type, JsonData jsonData);
    public delegate string[] OnDestroyLabObject(string[] ids);
    public delegate string[] OnDestroyAllLabObject();
}
