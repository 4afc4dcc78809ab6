/*
 * Gives Lua entry points that forward create and destroy requests to the handlers stored on
 * CVLabObject.Instance. When no handler is set, the create methods still return the guid passed
 * in, and the destroy methods return an empty array. Before forwarding, the create methods fill
 * NumberText from a non-empty NumberName and set isDisplay in the JSON.
 */
using LitJson;
using NDVLab;

namespace VLabObjectMgr
{
    /// <summary>
    /// 提供虚拟实验器件（对象）的服务接口。这些接口主要供 LuaScript 使用。
    /// </summary>
    public class VLabObjectMgrForLua : Singleton<VLabObjectMgrForLua>
    {
        /// <summary>
        /// 从 Lua 接口创建实验器件的对象实例。
        /// </summary>
        public string CreateLabObject(string guid, int labObjType, string id, JsonData luagent, bool isDisplay = false)
        {
            // A null luagent returns an empty string instead of the guid, and no handler is
            // called.
            if (luagent == null)
            {
                return "";
            }

            if (CVLabObject.Instance.CreateObjectCallback != null)
            {
                // NumberText is recomputed and overwritten on every call whose NumberName is
                // non-empty.
                if (luagent.ContainsKey("NumberName") && !string.IsNullOrEmpty(luagent["NumberName"].ToString()))
                {
                    luagent["NumberText"] = LabObjectNumberManager.CalcualteNumber(luagent["NumberName"].ToString());
                }
                // isDisplay is always written from the parameter, which defaults to false,
                // replacing any value the JSON already held.
                if (luagent.ContainsKey("isDisplay"))
                {
                    luagent["isDisplay"] = isDisplay;
                }
                else
                {
                    luagent.Add("isDisplay", isDisplay);
                }
                // The handler's string result is discarded; the guid passed in is returned.
                CVLabObject.Instance.CreateObjectCallback(guid, id, labObjType, luagent);
            }
            return guid;
        }

        public string CreateLabObjectByType(string guid, int type, string id, JsonData luagent, bool isDisplay = false)
        {
            if (CVLabObject.Instance.CreateObjectByTypeCallback != null)
            {
                // Recomputes NumberText the same way as CreateLabObject.
                if (luagent.ContainsKey("NumberName") && !string.IsNullOrEmpty(luagent["NumberName"].ToString()))
                {
                    luagent["NumberText"] = LabObjectNumberManager.CalcualteNumber(luagent["NumberName"].ToString());
                }

                if (luagent.ContainsKey("isDisplay"))
                {
                    luagent["isDisplay"] = isDisplay;
                }
                else
                {
                    luagent.Add("isDisplay", isDisplay);
                }

                CVLabObject.Instance.CreateObjectByTypeCallback(guid, id, type, luagent);
            }
            return guid;
        }

        /// <summary>
        /// Lua 接口删除所有实验器件的对象实例。
        /// </summary>
        public string[] DestroyAllLabObject()
        {
            string[] ids = new string[] { };
            if (CVLabObject.Instance.DestroyAllLabObjectCallback != null)
            {
                // The handler's array is returned as it is.
                ids = CVLabObject.Instance.DestroyAllLabObjectCallback();
            }
            return ids;
        }

        /// <summary>
        /// Lua 接口删除实验器件的一组对象实例。
        /// </summary>
        public string[] DestroyLabObject(string[] ids)
        {
            string[] delIds = new string[] { };
            if (CVLabObject.Instance.DestroyLabObjectCallback != null)
            {
                // The result is whatever the handler returns for these ids, which may differ from
                // the ids requested.
                delIds = CVLabObject.Instance.DestroyLabObjectCallback(ids);
            }
            return delIds;
        }
    }
}
