/*
 * Plain data holders. EquipInstance is a saved device with its placement, JSON and nested slave
 * devices, and EquipData keeps a device's JSON text three levels down, in
 * itemData.commonJsonData.jsonData.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;

namespace LabModel_2_0_0
{
    /// <summary>
    /// 保存的器件及其伴生器件
    /// </summary>
    public class EquipInstance
    {
        public string GUID { get; set; }
        public int LabObjectType { get; set; }
        public Vector3 Position { get; set; }
        /// <summary>
        /// Defaults to identity, so a saved device without a rotation stays unrotated.
        /// </summary>
        public Quaternion LocalRotation { get; set; } = Quaternion.identity;
        public JsonData JsonData { get; set; }
        /// <summary>
        /// Starts empty, never null, so slaves can be added at once.
        /// </summary>
        public List<EquipInstance> ListSlaveEquipInstance { get; set; } = new List<EquipInstance>();
    }

    /// <summary>
    /// 器件数据：itemData.commonJsonData.jsonData 是器件的 JSON 文本
    /// </summary>
    public class EquipData
    {
        public ItemData itemData = new ItemData();
    }

    public class ItemData
    {
        public CommonJsonData commonJsonData = new CommonJsonData();
    }

    public class CommonJsonData
    {
        public string jsonData;
    }
}
