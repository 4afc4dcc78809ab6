/*
 * Holds the lab model. The LabModelInstance singleton reaches, through sceneModelInstance, a map
 * from GUID to EquipObjectInstance records. Each record starts as its own group, with GroupID
 * equal to its GUID, and a master lists its slaves' ids in SlaveIDs. CommonJsonDataInstance writes
 * a group id into a device's JSON.
 */
using System.Collections.Generic;
using LitJson;

namespace LabModel_2_0_0
{
    /// <summary>
    /// 伴生器件的删除策略（数值来自组配置）
    /// </summary>
    public enum DelStrategy
    {
    }

    /// <summary>
    /// 实验模型
    /// </summary>
    public class LabModelInstance : Singleton<LabModelInstance>
    {
        public SceneModelInstance sceneModelInstance = new SceneModelInstance();
    }

    public class SceneModelInstance
    {
        public EquipObjectModelInstance equipObjectModelInstance = new EquipObjectModelInstance();
    }

    /// <summary>
    /// 场景中的器件，按 GUID
    /// </summary>
    public class EquipObjectModelInstance
    {
        private readonly Dictionary<string, EquipObjectInstance> instances = new Dictionary<string, EquipObjectInstance>();

        public void AddEquipObjectInstance(EquipObjectInstance instance)
        {
            // Indexer assignment: a second record with the same GUID replaces the first instead of
            // throwing.
            instances[instance.GUID] = instance;
        }

        public EquipObjectInstance GetEquipObjectInstance(string guid)
        {
            EquipObjectInstance instance;
            // An unknown GUID leaves instance null, so callers get null rather than an exception.
            instances.TryGetValue(guid, out instance);
            return instance;
        }
    }

    /// <summary>
    /// 模型中的一个器件；主器件记下它的伴生器件，GroupID 即主器件的 GUID
    /// </summary>
    public class EquipObjectInstance
    {
        public EquipObjectInstance(string guid)
        {
            GUID = guid;
            // GroupID can only be set here, so every record keeps its own GUID as group.
            GroupID = guid;
        }

        public string GUID { get; private set; }
        public string GroupID { get; private set; }
        public List<string> SlaveIDs { get; } = new List<string>();

        public void AddSlaveObject(string masterId, string slaveId, int slaveType, DelStrategy delStrategy, EquipData equipData)
        {
            // Appends the slave id; the same id added twice appears twice.
            SlaveIDs.Add(slaveId);
        }
    }

    public static class CommonJsonDataInstance
    {
        public static void SetGroupID(JsonData jsonData, string id)
        {
            // Adds or overwrites GroupID; the tests expect a slave's JSON to carry its master's
            // GUID here.
            jsonData["GroupID"] = id;
        }
    }
}
