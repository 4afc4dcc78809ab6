// 替身：资源加载（Tomato.ABM 的 NDLoad 与 EleLoader）。真实程序从 AssetBundle 加载 Unity 预制体；
// 这里没有美术资源，交回以资源名命名的空白 GameObject。
using System;
using NDVLab.LabFramework;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Tomato.ABM
{
    public static class NDLoad
    {
        public static void LoadPrefabAsync<T>(string abPath, string name, Action<T> callback) where T : Object
        {
            callback(new GameObject(name) as T);
        }

        public static GameObject Instantiate(GameObject prefab, Transform parent)
        {
            GameObject go = Object.Instantiate(prefab);
            go.transform.SetParent(parent);
            return go;
        }
    }

    public static class EleLoader
    {
        public static GameObject LoadPrefab(LabObjUnit unit, Transform parent, bool fromBundle)
        {
            GameObject go = new GameObject(unit.ResourceName);
            go.transform.SetParent(parent);
            return go;
        }
    }
}
