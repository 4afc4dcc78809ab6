/*
 * Runs the module end to end: it prints every bus message and runs the startup wiring. Then,
 * through the Lua-facing singleton, it creates a placed resistor and a second one by type, and
 * hangs a slave on the first through LabObjectFactory. Finally it destroys the second and then
 * everything left.
 */
using System;
using LitJson;
using NDVLab.LabEvent;

namespace VLabObjectMgr.Example
{
    /// <summary>
    /// 示例：代替 Unity 程序与 Lua 脚本，经 VLabObjectMgrForLua 创建和删除器件
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            // A null channel marks a UI message. Only string[] data, the id lists sent on
            // deletion, is printed; other data prints as empty.
            VLabMsgUtil.OnMessage += (channel, msg, data) =>
                Console.WriteLine("message [{0}] {1} {2}", channel?.ToString() ?? "UI", msg, data is string[] ids ? string.Join(", ", ids) : "");
            // Start hands the IVLabObject create and destroy listeners to LabObjectFactory, so it
            // comes before any object is created.
            VLabObjectMgrStartup.Start();

            VLabObjectMgrForLua lua = VLabObjectMgrForLua.Instance;
            JsonData resistor = JsonMapper.ToObject("{\"NumberName\":\"R\",\"transformInfo\":{\"PositionX\":1,\"PositionY\":0,\"PositionZ\":2,"
                + "\"RotateX\":0,\"RotateY\":0,\"RotateZ\":0,\"RotateW\":1}}");
            string first = lua.CreateLabObject(Guid.NewGuid().ToString(), 2, "R", resistor, true);
            PrintCreated(first, resistor);
            JsonData byType = JsonMapper.ToObject("{\"NumberName\":\"R\"}");
            string second = lua.CreateLabObjectByType(Guid.NewGuid().ToString(), 2, "R", byType);
            PrintCreated(second, byType);

            // The slave's callback gets the new slave's guid, its GameObject and its JSON text,
            // which carries the master's guid as GroupID.
            LabObjectFactory.CreateSlaveObject(first, 1, "{\"DelStrategy\":1}", (guid, go, json) =>
                Console.WriteLine("slave {0} ({1}): {2}", guid, go.name, json));

            Console.WriteLine("destroyed: " + string.Join(", ", lua.DestroyLabObject(new[] { second })));
            // The tests expect DestroyAllLabObject to return every registered id in creation
            // order.
            Console.WriteLine("destroyed all: " + string.Join(", ", lua.DestroyAllLabObject()));
        }

        private static void PrintCreated(string guid, JsonData jsonData)
        {
            // The guid must be registered in LabObjectManager, or GetLabObjGoByID returns null and
            // .transform throws.
            Console.WriteLine("created {0} at {1}: {2}", guid, LabObjectManager.Instance.GetLabObjGoByID(guid).transform.position, jsonData.ToJson());
        }
    }
}
