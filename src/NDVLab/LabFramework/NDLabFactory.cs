/*
 * Fills a device's JSON with its default keys, and wraps such JSON as EquipData text for a new
 * device.
 */
using LabModel_2_0_0;
using LitJson;

namespace NDVLab.LabFramework
{
    /// <summary>
    /// 新器件的默认数据
    /// </summary>
    public static class NDLabFactory
    {
        public static JsonData CreateJsonData(JsonData jsonData, string guid, string type, bool isDisplay, JsonData transformInfo)
        {
            // Writes into and returns the caller's own jsonData, overwriting keys it already has.
            jsonData["GUID"] = guid;
            jsonData["LabObjectType"] = type;
            // int.Parse throws on non-numeric text, and an unknown type makes FindObjUnit return
            // null, so .ResourceName throws; in the tests "2" gives Resistor.
            jsonData["ClassAndABName"] = AppData.LabObjUnitManager.FindObjUnit(int.Parse(type)).ResourceName;
            jsonData["isDisplay"] = isDisplay;
            // Null transformInfo gives a placement at the origin with identity rotation (RotateW
            // 1).
            jsonData["TransformInfo"] = transformInfo ?? JsonMapper.ToObject("{\"PositionX\":0,\"PositionY\":0,\"PositionZ\":0,\"RotateX\":0,\"RotateY\":0,\"RotateZ\":0,\"RotateW\":1}");
            return jsonData;
        }

        public static EquipData CreateEquipData(string guid, string type)
        {
            EquipData equipData = new EquipData();
            // A new device is always displayed, placed at the origin and stored as compact JSON
            // text.
            equipData.itemData.commonJsonData.jsonData = CreateJsonData(new JsonData(), guid, type, true, null).ToJson();
            return equipData;
        }
    }
}
