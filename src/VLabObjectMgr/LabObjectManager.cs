/*
 * Keeps the scene's devices in two maps keyed by GUID, one for the GameObject and one for its
 * JSON. Adding, removing and clearing keep both maps in step, while ReplaceLabObj swaps only the
 * GameObject. Lookups give null for an unknown GUID or leave it out of the result.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;

namespace VLabObjectMgr
{
    /// <summary>
    /// 场景中的实验器件，按 GUID
    /// </summary>
    public class LabObjectManager : Singleton<LabObjectManager>
    {
        private readonly Dictionary<string, GameObject> labObjGos = new Dictionary<string, GameObject>();
        private readonly Dictionary<string, JsonData> labObjDatas = new Dictionary<string, JsonData>();

        public void AddLabObj(string guid, GameObject go, JsonData jsonData)
        {
            // Indexer assignment, so adding a GUID again overwrites both entries instead of
            // throwing.
            labObjGos[guid] = go;
            labObjDatas[guid] = jsonData;
        }

        public void ReplaceLabObj(string guid, GameObject go)
        {
            // Only the GameObject entry changes; for an unknown guid this adds a GameObject that
            // has no data entry.
            labObjGos[guid] = go;
        }

        public GameObject GetLabObjGoByID(string id)
        {
            GameObject go;
            labObjGos.TryGetValue(id, out go);
            return go;
        }

        public Dictionary<string, GameObject> GetLabObjGos(List<string> ids)
        {
            Dictionary<string, GameObject> result = new Dictionary<string, GameObject>();
            foreach (string id in ids)
            {
                GameObject go;
                // Unregistered ids are left out, so the result can be smaller than ids, and a
                // repeated id appears once.
                if (labObjGos.TryGetValue(id, out go))
                {
                    result[id] = go;
                }
            }
            return result;
        }

        public List<string> GetAllKeys()
        {
            // A copy, so callers can delete objects while looping over it; removing from the
            // dictionary while enumerating Keys would throw.
            return new List<string>(labObjGos.Keys);
        }

        public void DelLabObjByID(params string[] ids)
        {
            foreach (string id in ids)
            {
                // Removing an absent id does nothing.
                labObjGos.Remove(id);
                labObjDatas.Remove(id);
            }
        }

        public void ResetLabObjDict()
        {
            labObjGos.Clear();
            labObjDatas.Clear();
        }
    }
}
