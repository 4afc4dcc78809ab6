/*
 * xUnit tests of LabObjectFactory running on the stubs. They create devices by type, from saved
 * EquipInstance trees, as slaves of a master and from saved JSON, then check the registered
 * GameObject, its JSON and its lab-model record. Parallel runs are off for the assembly because
 * the singletons and static registries persist across tests, so each test uses its own guids. Type
 * numbers follow the catalogue file: 1 is Battery, 2 Resistor and 3 Galvanometer, while 99 is
 * absent.
 */
using LabModel_2_0_0;
using LitJson;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace VLabObjectMgr.Tests
{
    public class LabObjectFactoryTests
    {
        public static JsonData Json(string text)
        {
            // Lets the JSON be written with single quotes; every ' becomes ", so no value can hold
            // an apostrophe.
            return JsonMapper.ToObject(text.Replace('\'', '"'));
        }

        public static EquipObjectInstance ModelObject(string guid)
        {
            // Gives null when the guid has no model record, which the NotNull checks rely on.
            return LabModelInstance.Instance.sceneModelInstance.equipObjectModelInstance.GetEquipObjectInstance(guid);
        }

        [Fact]
        public void CreateObjectWithDefaultData()
        {
            string json = null;
            // The callback receives the JSON text, which is parsed back below to check the default
            // keys.
            LabObjectFactory.CreateObject("default", 2, (guid, go, data) => json = data);

            JsonData jsonData = JsonMapper.ToObject(json);
            Assert.Equal("default", (string)jsonData["GUID"]);
            Assert.Equal("Resistor", (string)jsonData["ClassAndABName"]);
            // RotateW 1 comes from the default TransformInfo that NDLabFactory fills in when no
            // placement is given.
            Assert.Equal(1f, (float)jsonData["TransformInfo"]["RotateW"]);
            GameObject created = LabObjectManager.Instance.GetLabObjGoByID("default");
            Assert.Equal("Resistor", created.name);
            // New devices are parented to the single stage root.
            Assert.Same(NDVLab.VLabApplication.VLabApplication.GameStage.RootTransform(), created.transform.parent);
            Assert.NotNull(ModelObject("default"));
        }

        [Fact]
        public void CreateObjectFromEquipInstanceWithSlave()
        {
            EquipInstance slave = new EquipInstance { GUID = "saved-slave", LabObjectType = 1, JsonData = Json("{}") };
            // Only the master has a Position; the slave, type 1, should load as Battery.
            EquipInstance master = new EquipInstance { GUID = "saved", LabObjectType = 3, Position = new Vector3(1, 2, 3), JsonData = Json("{}") };
            master.ListSlaveEquipInstance.Add(slave);

            LabObjectFactory.CreateObject(master);

            Assert.Equal(new Vector3(1, 2, 3), LabObjectManager.Instance.GetLabObjGoByID("saved").transform.position);
            Assert.Equal("Battery", LabObjectManager.Instance.GetLabObjGoByID("saved-slave").name);
            // Slaves of a saved instance get lab-model records as well as GameObjects.
            Assert.NotNull(ModelObject("saved-slave"));
        }

        [Fact]
        public void CreateSlaveObjectJoinsMasterGroup()
        {
            LabObjectFactory.CreateObject("master", 3, null);
            string slaveId = null;
            JsonData slaveData = null;
            // The callback receives the new slave's generated guid and its JSON text.
            LabObjectFactory.CreateSlaveObject("master", 1, "{\"DelStrategy\":1}", (guid, go, data) =>
            {
                slaveId = guid;
                slaveData = JsonMapper.ToObject(data);
            });

            Assert.NotNull(LabObjectManager.Instance.GetLabObjGoByID(slaveId));
            // The slave joins the master's group: its GroupID is the master's GUID, and the master
            // lists it in SlaveIDs.
            Assert.Equal("master", (string)slaveData["GroupID"]);
            Assert.Contains(slaveId, ModelObject("master").SlaveIDs);
        }

        [Fact]
        public void CreateSlaveObjectOfMissingMasterDoesNotThrow()
        {
            bool called = false;
            // With an unregistered master the call returns quietly and never calls back.
            LabObjectFactory.CreateSlaveObject("no-master", 1, "{\"DelStrategy\":1}", (guid, go, data) => called = true);
            Assert.False(called);
        }

        [Fact]
        public void CreateLabObjAsyncFromSavedData()
        {
            GameObject created = null;
            // This saved data uses a lowercase transformInfo and carries a LuaData key, and the
            // resource comes from ClassAndABName.
            LabObjectFactory.CreateLabObjAsync(Json("{'GUID':'async','LuaData':{},'ClassAndABName':'Galvanometer','transformInfo':"
                + "{'PositionX':4,'PositionY':5,'PositionZ':6,'RotateX':0,'RotateY':0,'RotateZ':0,'RotateW':1}}"), go => created = go);

            Assert.Equal(new Vector3(4, 5, 6), created.transform.position);
            Assert.Same(created, LabObjectManager.Instance.GetLabObjGoByID("async"));
            Assert.NotNull(ModelObject("async"));
        }

        [Fact]
        public void NothingIsCreatedForUnknownTypeOrDataWithoutLuaData()
        {
            bool called = false;
            LabObjectFactory.CreateObject("unknown", 99, (guid, go, data) => called = true);
            // Data without LuaData is skipped, as is an unknown type; neither callback fires and
            // nothing is registered.
            LabObjectFactory.CreateLabObjAsync(Json("{'GUID':'no-lua','ClassAndABName':'Battery'}"), go => called = true);

            Assert.False(called);
            Assert.Null(LabObjectManager.Instance.GetLabObjGoByID("unknown"));
            Assert.Null(LabObjectManager.Instance.GetLabObjGoByID("no-lua"));
        }

        [Fact]
        public void CreateObjectReadsTransformInfoWithCapitalOrPlacesAtOrigin()
        {
            // A capitalized TransformInfo is read too, and its rotation (0,1,0,0) goes to
            // localRotation; an empty object lands at Vector3.zero.
            LabObjectFactory.CreateObject("capital", 1, "", Json("{'TransformInfo':{'PositionX':7,'PositionY':8,'PositionZ':9,'RotateX':0,'RotateY':1,'RotateZ':0,'RotateW':0}}"), null);
            LabObjectFactory.CreateObject("origin", 1, "", Json("{}"), null);

            Transform capital = LabObjectManager.Instance.GetLabObjGoByID("capital").transform;
            Assert.Equal(new Vector3(7, 8, 9), capital.position);
            Assert.Equal(new Quaternion(0, 1, 0, 0), capital.localRotation);
            Assert.Equal(Vector3.zero, LabObjectManager.Instance.GetLabObjGoByID("origin").transform.position);
        }

        [Fact]
        public void DestroyLabObjectById()
        {
            LabObjectFactory.CreateObject("doomed", 1, null);
            GameObject go = LabObjectManager.Instance.GetLabObjGoByID("doomed");

            LabObjectFactory.DestroyLabObject("doomed");

            // Assert.False uses the stub's implicit bool, which is false once the object is
            // destroyed; the stub also detaches it from the stage.
            Assert.False(go);
            Assert.Null(go.transform.parent);
            Assert.Null(LabObjectManager.Instance.GetLabObjGoByID("doomed"));
        }
    }
}
