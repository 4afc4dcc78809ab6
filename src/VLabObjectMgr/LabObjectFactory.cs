/*
 * Builds lab object GameObjects from a numeric type: the private CreateObjectByType looks the type
 * up in AppData.LabObjUnitManager and loads its prefab under the lab node, or under the stage root
 * when there is none. Each public create path then places the object from a transform block in its
 * JSON and registers it with LabObjectManager. It then reports it through
 * ApplicationImpl.LabObjectCreateByLua and posts "Create" on the scene object channel; if the
 * prefab cannot be made, the path stops at once. Slave objects are also attached to a master
 * EquipObjectInstance. Destroy methods call Object.Destroy on each GameObject and then drop its
 * entry from LabObjectManager.
 */
using Autofac;
using LabModel_2_0_0;
using LitJson;
using NDVLab;
using NDVLab.LabEvent;
using NDVLab.LabFramework;
using NDVLab.VLabApplication;
using System;
using System.Collections.Generic;
using Tomato.ABM;
using Tomato.FileSystem;
using UnityEngine;
using Object = UnityEngine.Object;

namespace VLabObjectMgr
{
    public class LabObjectFactory
    {
        /// <summary>
        /// Looks for the transform block under "transformInfo" first and then "TransformInfo", so
        /// either spelling is accepted; returns null when jsonData is null or neither key is
        /// present.
        /// </summary>
        private static JsonData getTransformInfo(JsonData jsonData)
        {
            if (jsonData != null)
            {
                JsonData result = null;

                if (result == null && jsonData.ContainsKey("transformInfo"))
                {
                    result = jsonData["transformInfo"];
                }
                if (result == null && jsonData.ContainsKey("TransformInfo"))
                {
                    result = jsonData["TransformInfo"];
                }
                return result;
            }
            return null;
        }

        /// <summary>
        /// Reads PositionX, PositionY and PositionZ from the transform block as a world position;
        /// without a block the object goes to Vector3.zero.
        /// </summary>
        private static Vector3 getPosition(JsonData jsonData)
        {
            JsonData data = getTransformInfo(jsonData);
            if (data != null)
            {
                return new Vector3((float)data["PositionX"], (float)data["PositionY"], (float)data["PositionZ"]);
            }

            return Vector3.zero;
        }

        /// <summary>
        /// Builds the rotation straight from RotateX, RotateY, RotateZ and RotateW as quaternion
        /// components, without normalising them; without a transform block it falls back to
        /// Quaternion.identity.
        /// </summary>
        private static Quaternion getLocalRotation(JsonData jsonData)
        {
            JsonData data = getTransformInfo(jsonData);
            if (data!=null)
            {
                return new Quaternion((float)data["RotateX"], (float)data["RotateY"], (float)data["RotateZ"], (float)data["RotateW"]);
            }
            return Quaternion.identity;
        }

        /// <summary>
        /// jsonData must not be null, because the guid is written into it; the caller's JsonData is
        /// changed in place. The order is: make the object, place it, stamp the GUID, register,
        /// notify Lua, broadcast, and then run the callback.
        /// </summary>
        public static void CreateObject(string guid, int labObjType, string resId, JsonData jsonData, System.Action<string, GameObject> callback)
        {
            GameObject GO = CreateObjectByType(labObjType);
            if (GO == null)
            {
                return;
            }

            GO.transform.position = getPosition(jsonData);
            GO.transform.localRotation = getLocalRotation(jsonData);
            // The GUID is stamped before registration and before ToJson, so both the stored data
            // and the Lua payload carry it.
            jsonData["GUID"] = guid;

            LabObjectManager.Instance.AddLabObj(guid, GO, jsonData);
            ApplicationImpl.LabObjectCreateByLua(guid, labObjType.ToString(), jsonData.ToJson());
            VLabMsgUtil.SendMsgByChannel(MsgChannel.SceneObjecChannel, "Create", null);

            if (callback != null)
            {
                callback(guid, GO);
            }
        }

        /// <summary>
        /// 根据类型号创建器件
        /// </summary>
        public static void CreateObjectByType(string guid, int labObjType, string resId, JsonData jsonData, System.Action<string, GameObject> callback)
        {
            // Runs the same steps, in the same order, as the CreateObject overload with the same
            // parameters.
            GameObject GO = CreateObjectByType(labObjType);
            if (GO == null)
            {
                return;
            }

            GO.transform.position = getPosition(jsonData);
            GO.transform.localRotation = getLocalRotation(jsonData);
            jsonData["GUID"] = guid;

            LabObjectManager.Instance.AddLabObj(guid, GO, jsonData);
            ApplicationImpl.LabObjectCreateByLua(guid, labObjType.ToString(), jsonData.ToJson());
            VLabMsgUtil.SendMsgByChannel(MsgChannel.SceneObjecChannel, "Create", null);

            if (callback != null)
            {
                callback(guid, GO);
            }
        }

        /// <summary>
        /// Position and rotation come from the EquipInstance, not from its JSON, and no GUID is
        /// written into jsonData here. If the master's prefab fails, the method returns before any
        /// of its slaves are created.
        /// </summary>
        public static void CreateObject(EquipInstance instance)
        {
            GameObject GO = CreateObjectByType(instance.LabObjectType);
            if (GO == null)
            {
                return;
            }

            GO.transform.position = instance.Position;
            GO.transform.localRotation = instance.LocalRotation;

            JsonData jsonData = instance.JsonData;
            LabObjectManager.Instance.AddLabObj(instance.GUID, GO, jsonData);
            ApplicationImpl.LabObjectCreateByLua(instance.GUID, instance.LabObjectType.ToString(), jsonData.ToJson());
            VLabMsgUtil.SendMsgByChannel(MsgChannel.SceneObjecChannel, "Create", null);

            // Recurses depth-first, so each slave is created after its master, and the slaves of a
            // slave are created before the next sibling.
            foreach (EquipInstance item in instance.ListSlaveEquipInstance)
            {
                CreateObject(item);
            }
        }

        /// <summary>
        /// 根据JSONDATA创建
        /// </summary>
        public static void CreateObject(string guid, int labObjType, System.Action<string, GameObject, string> callback)
        {
            GameObject GO = CreateObjectByType(labObjType);
            if (GO == null)
            {
                return;
            }
            // The JSON is built from an empty JsonData by NDLabFactory, so the placement is
            // whatever transform block that produces, or zero and identity when there is none.
            JsonData jsonData = NDLabFactory.CreateJsonData(new JsonData(), guid, labObjType.ToString(), true, null);

            jsonData["GUID"] = guid;
            GO.transform.position = getPosition(jsonData);
            GO.transform.localRotation = getLocalRotation(jsonData);
            LabObjectManager.Instance.AddLabObj(guid, GO, jsonData);
            ApplicationImpl.LabObjectCreateByLua(guid, labObjType.ToString(), jsonData.ToJson());
            VLabMsgUtil.SendMsgByChannel(MsgChannel.SceneObjecChannel, "Create", null);

            if (callback != null)
            {
                // The callback gets the serialized JSON string rather than the JsonData object.
                callback(guid, GO, jsonData.ToJson());
            }
        }

        /// <summary>
        /// 创建伴生器件
        /// </summary>
        public static void CreateSlaveObject(string masterId, int slaveObjType, string groupConf, System.Action<string, GameObject, string> callback)
        {
            GameObject go = CreateObjectByType(slaveObjType);
            if (go == null)
            {
                return;
            }
            // The slave always gets a fresh random GUID; the caller does not choose it.
            string slaveObjGuid = System.Guid.NewGuid().ToString();
            EquipData slaveObjEquipData = NDLabFactory.CreateEquipData(slaveObjGuid, slaveObjType.ToString());
            // The slave's JSON is parsed from the JSON string kept in the new EquipData, so
            // changes to slaveObjJsonData are made on this parsed object.
            JsonData slaveObjJsonData = JsonMapper.ToObject(slaveObjEquipData.itemData.commonJsonData.jsonData);
            go.transform.position = getPosition(slaveObjJsonData);
            go.transform.localRotation = getLocalRotation(slaveObjJsonData);

            // The slave is registered before the master is looked up. If the master is missing,
            // the GameObject stays created and registered but is not attached, and the callback is
            // not called.
            LabObjectManager.Instance.AddLabObj(slaveObjGuid, go, slaveObjJsonData);
            // groupConf must be a JSON object whose "DelStrategy" is an integer, which is cast to
            // the DelStrategy enum.
            DelStrategy delStrategy = (DelStrategy)(int)JsonMapper.ToObject(groupConf)["DelStrategy"];
            EquipObjectInstance masterObject = LabModelInstance.Instance.sceneModelInstance.equipObjectModelInstance.GetEquipObjectInstance(masterId);

            if (masterObject == null)
            {
                U3DUtil.LogAppWarn("[LabObjectFactory] CreateSlaveObject master object does not exist, materId:" + masterId);
                return;
            }
            masterObject.AddSlaveObject(masterId, slaveObjGuid, slaveObjType, delStrategy, slaveObjEquipData);
            // The master's GroupID is written into the slave's JSON after AddSlaveObject, so the
            // string passed to the callback includes it.
            CommonJsonDataInstance.SetGroupID(slaveObjJsonData, masterObject.GroupID.ToString());
            if (callback != null)
            {
                callback(slaveObjGuid, go, slaveObjJsonData.ToJson());
            }
        }

        /// <summary>
        /// 根据类型号创建器件
        /// </summary>
        static GameObject CreateObjectByType(int labObjType)
        {
            GameObject GO = null;
            Transform parent;
            // The lab node is preferred as the parent; the stage root is used only when
            // LabEnv.NodeLab is null.
            if (LabEnv.NodeLab != null)
            {
                parent = LabEnv.NodeLab.transform;
            }
            else
            {
                parent = VLabApplication.GameStage.RootTransform();
            }

            // For an unknown type, an error is logged and null is returned, which makes every
            // caller stop.
            LabObjUnit unit = AppData.LabObjUnitManager.FindObjUnit(labObjType);
            if (unit != null)
            {
                // The last argument is the negation of UseLocalResource, so it is true only when
                // local resources are off.
                GO = EleLoader.LoadPrefab(unit, parent, !DependencyInjection.Container.Resolve<IVLabCommon>().UseLocalResource);
            }
            else
            {
                U3DUtil.LogAppError(string.Format("[LabObjectFactory] labobject[{0}] does not exist!", labObjType));
            }


            if (null != GO)
            {
                // The scale component is added only when a GameObject was actually made.
                GameObjScale.GetOrAddScaleComponent(GO);
            }
            return GO;
        }

        /// <summary>
        /// Returns without doing anything when callBack is null. In VLABTHREED applications the
        /// asset bundle is loaded and instantiated asynchronously; otherwise the prefab is loaded
        /// at once and the callback runs before this method returns. In both branches the object is
        /// reset under Parent to local origin, identity rotation and unit scale. For an unknown
        /// type, only an error is logged and the callback never runs.
        /// </summary>
        static void CreateGameObjectByTypeAsync(int labObjType, System.Action<GameObject> callBack)
        {
            if (callBack == null)
            {
                return;
            }

            Transform Parent = (LabEnv.NodeLab != null) ? LabEnv.NodeLab.transform : VLabApplication.GameStage.RootTransform();
            LabObjUnit unit = AppData.LabObjUnitManager.FindObjUnit(labObjType);
            if (unit != null)
            {
                if (DependencyInjection.Container.Resolve<IVLabCommon>().ApplicationType == ApplicationType.VLABTHREED)
                {
                    NDLoad.LoadPrefabAsync<GameObject>(LabConstants.GetLabObjABPath(unit.ResourceName), unit.ResourceName, prefab =>
                    {
                        GameObject GO = Object.Instantiate(prefab);
                        GO.name = unit.ResourceName;
                        Transform tranGO = GO.transform;
                        tranGO.SetParent(Parent);
                        tranGO.localPosition = Vector3.zero;
                        tranGO.localRotation = Quaternion.identity;
                        tranGO.localScale = Vector3.one;

                        if (callBack != null)
                        {
                            callBack(GO);
                        }
                    });
                }
                else
                {
                    GameObject GO = EleLoader.LoadPrefab(unit, Parent, !DependencyInjection.Container.Resolve<IVLabCommon>().UseLocalResource);
                    GO.name = unit.ResourceName;
                    Transform tranGO = GO.transform;
                    tranGO.SetParent(Parent);
                    tranGO.localPosition = Vector3.zero;
                    tranGO.localRotation = Quaternion.identity;
                    tranGO.localScale = Vector3.one;

                    if (callBack != null)
                    {
                        callBack(GO);
                    }
                }
            }
            else
            {
                U3DUtil.LogAppError(string.Format("[LabObjectFactory] labobject[{0}] does not exist!", labObjType));
            }
        }

        #region [DestroyLabObj]

        /// <summary>
        /// A null or empty id, or an id with no registered GameObject, does nothing. Unlike the
        /// array overload, no message is sent here.
        /// </summary>
        public static void DestroyLabObject(string id)
        {
            if (string.IsNullOrEmpty(id))
            {
                return;
            }
            GameObject GO = LabObjectManager.Instance.GetLabObjGoByID(id);
            if (GO == null)
            {
                return;
            }
            Object.Destroy(GO);
            LabObjectManager.Instance.DelLabObjByID(id);
        }

        /// <summary>
        /// Destroys only the GameObjects that GetLabObjGos returns, but deletes every id and
        /// broadcasts "DeleteLabObj" with every id. The array it returns is the input array,
        /// unfiltered.
        /// </summary>
        public static string[] DestroyLabObject(string[] ids)
        {
            if (ids == null || ids.Length == 0)
            {
                return new string[] { };
            }
            Dictionary<string, GameObject> goDict = LabObjectManager.Instance.GetLabObjGos(new List<string>(ids));
            foreach (var item in goDict)
            {
                Object.Destroy(item.Value);
            }
            LabObjectManager.Instance.DelLabObjByID(ids);
            VLabMsgUtil.SendMsgByChannel(MsgChannel.CommonMeaasge, "DeleteLabObj", ids);
            return ids;
        }

        /// <summary>
        /// An empty registry returns an empty array and sends no "ResetLabObject" message.
        /// Otherwise the keys taken before the reset are returned.
        /// </summary>
        public static string[] DestroyAllLabObject()
        {
            List<string> keys = LabObjectManager.Instance.GetAllKeys();
            if (keys == null || keys.Count == 0)
            {
                return new string[] { };
            }
            // Object.Destroy takes effect at the end of the frame in Unity, so the GameObjects
            // still exist briefly after ResetLabObjDict has cleared the registry.
            for (int i = keys.Count - 1; i >= 0; i--)
            {
                Object.Destroy(LabObjectManager.Instance.GetLabObjGoByID(keys[i]));
            }
            LabObjectManager.Instance.ResetLabObjDict();
            VLabMsgUtil.SendMsgUI("ResetLabObject", null);
            return keys.ToArray();
        }

        #endregion

        /// <summary>
        /// Acts only when labObjData contains "LuaData". The unit is found by matching ResourceName
        /// against "ClassAndABName". If there is no "LuaData" or no matching unit, CompleteCallback
        /// is never invoked.
        /// </summary>
        public static void CreateLabObjAsync(JsonData labObjData, System.Action<GameObject> CompleteCallback, Transform parent = null)
        {
            if (labObjData.ContainsKey("LuaData"))
            {
                var ElementType = (string)labObjData["ClassAndABName"];
                JsonData transformInfoData = null;

                // Unlike getTransformInfo, there is no null fallback: when "transformInfo" is
                // absent, "TransformInfo" is read directly.
                if (labObjData.ContainsKey("transformInfo"))
                {
                    transformInfoData = labObjData["transformInfo"];
                }
                else
                {
                    transformInfoData = labObjData["TransformInfo"];
                }
                var elementGUID = (string)labObjData["GUID"];
                LabObjUnit unit = AppData.LabObjUnitManager.FindObjUnit(x => { return x.ResourceName == ElementType; });
                if (unit != null)
                {
                    NDLoad.LoadPrefabAsync<GameObject>(LabConstants.GetLabObjABPath(unit.ResourceName), unit.ResourceName, prefab =>
                     {
                         GameObject ele = NDLoad.Instantiate(prefab, parent);
                         if (ele != null)
                         {
                             U3DUtil.LogAppInfo(transformInfoData["PositionX"] + "_" + transformInfoData["PositionY"] + "_" + transformInfoData["PositionZ"] + "_");
                             ele.transform.position = new Vector3((float)transformInfoData["PositionX"], (float)transformInfoData["PositionY"], (float)transformInfoData["PositionZ"]);
                             ele.transform.localRotation = new Quaternion((float)transformInfoData["RotateX"],
                                                                    (float)transformInfoData["RotateY"],
                                                                    (float)transformInfoData["RotateZ"],
                                                                    (float)transformInfoData["RotateW"]);
                             // ReplaceLabObj runs before AddLabObj and only when instantiation
                             // produced an object.
                             LabObjectManager.Instance.ReplaceLabObj(elementGUID, ele);
                         }

                         // Registration and the Lua notification run even if ele is null, and any
                         // exception is logged and not rethrown.
                         try
                         {
                             LabObjectManager.Instance.AddLabObj(elementGUID, ele, labObjData);
                             ApplicationImpl.LabObjectCreateByLua(elementGUID, ElementType, labObjData.ToJson());
                         }
                         catch (Exception e)
                         {
                             U3DUtil.LogAppError(e.ToString());
                         }

                         // Runs once the load completes, even when ele is null or registration
                         // threw.
                         CompleteCallback?.Invoke(ele);
                     });
                }
            }
        }

    }
}
