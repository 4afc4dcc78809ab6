/*
 * Tests of the Lua-facing VLabObjectMgrForLua singleton. Creation numbers, places and registers a
 * device and raises a Create message; destroying by ids or all removes devices and raises
 * DeleteLabObj or ResetLabObject. xUnit runs the constructor before each test: it calls Start,
 * empties the registry and subscribes a fresh recorder, so each test starts from an empty scene.
 */
using System.Collections.Generic;
using LitJson;
using NDVLab.LabEvent;
using UnityEngine;
using Xunit;
using static VLabObjectMgr.Tests.LabObjectFactoryTests;

namespace VLabObjectMgr.Tests
{
    public class VLabObjectMgrForLuaTests
    {
        private readonly VLabObjectMgrForLua lua = VLabObjectMgrForLua.Instance;
        /// <summary>
        /// Each message is recorded as channel:msg; a UI message has a null channel, which
        /// concatenates as empty, giving ":ResetLabObject".
        /// </summary>
        private readonly List<string> messages = new List<string>();

        public VLabObjectMgrForLuaTests()
        {
            VLabObjectMgrStartup.Start();
            LabObjectFactory.DestroyAllLabObject();
            // Recorders from earlier tests stay subscribed to the static event, but each test
            // reads only its own list.
            VLabMsgUtil.OnMessage += (channel, msg, data) => messages.Add(channel + ":" + msg);
        }

        [Fact]
        public void CreateLabObjectNumbersPlacesAndRegistersIt()
        {
            JsonData luagent = Json("{'NumberName':'L','transformInfo':{'PositionX':1,'PositionY':2,'PositionZ':3,'RotateX':0,'RotateY':0,'RotateZ':0,'RotateW':1}}");

            // CreateLabObject returns the guid it was given.
            Assert.Equal("lua", lua.CreateLabObject("lua", 2, "L", luagent));

            // The label comes from NumberName 'L' and is written back into the caller's JsonData
            // as NumberText; no other test uses 'L', so it is L1.
            Assert.Equal("L1", luagent["NumberText"].ToString());
            Assert.Equal(new Vector3(1, 2, 3), LabObjectManager.Instance.GetLabObjGoByID("lua").transform.position);
            Assert.NotNull(ModelObject("lua"));
            Assert.Contains("SceneObjecChannel:Create", messages);
        }

        [Fact]
        public void CreateLabObjectByTypeCountsNumbersPerName()
        {
            JsonData first = Json("{'NumberName':'T'}");
            JsonData second = Json("{'NumberName':'T'}");

            Assert.Equal("type1", lua.CreateLabObjectByType("type1", 3, "T", first));
            lua.CreateLabObjectByType("type2", 3, "T", second);

            Assert.Equal("T1", first["NumberText"].ToString());
            // Counters are per name and last for the whole run; 'T' gives T1 then T2 because only
            // this test uses it.
            Assert.Equal("T2", second["NumberText"].ToString());
            Assert.Equal("Galvanometer", LabObjectManager.Instance.GetLabObjGoByID("type2").name);
        }

        [Fact]
        public void DestroyLabObjectDestroysTheGivenIds()
        {
            lua.CreateLabObject("gone", 1, "", Json("{}"));
            lua.CreateLabObject("kept", 1, "", Json("{}"));
            GameObject go = LabObjectManager.Instance.GetLabObjGoByID("gone");

            // Returns exactly the ids it destroyed; the other device stays registered.
            Assert.Equal(new[] { "gone" }, lua.DestroyLabObject(new[] { "gone" }));

            Assert.False(go);
            Assert.Equal(new List<string> { "kept" }, LabObjectManager.Instance.GetAllKeys());
            Assert.Contains("CommonMeaasge:DeleteLabObj", messages);
        }

        [Fact]
        public void DestroyAllLabObjectEmptiesTheScene()
        {
            lua.CreateLabObject("all1", 1, "", Json("{}"));
            lua.CreateLabObject("all2", 2, "", Json("{}"));
            GameObject go = LabObjectManager.Instance.GetLabObjGoByID("all1");

            // Expects every registered id, in creation order, and an empty registry afterwards.
            Assert.Equal(new[] { "all1", "all2" }, lua.DestroyAllLabObject());

            Assert.False(go);
            Assert.Empty(LabObjectManager.Instance.GetAllKeys());
            Assert.Contains(":ResetLabObject", messages);
        }

        [Fact]
        public void IsDisplayIsAddedOrOverwritten()
        {
            JsonData absent = Json("{}");
            JsonData present = Json("{'isDisplay':false}");

            // Passing true sets isDisplay to true whether the key is absent or holds false.
            lua.CreateLabObject("shown1", 1, "", absent, true);
            lua.CreateLabObject("shown2", 1, "", present, true);

            // The stub's ToString turns the bool token into JSON text, hence lowercase "true".
            Assert.Equal("true", absent["isDisplay"].ToString());
            Assert.Equal("true", present["isDisplay"].ToString());
        }

        [Fact]
        public void NoNumberNameGivesNoNumberText()
        {
            JsonData absent = Json("{}");
            JsonData empty = Json("{'NumberName':''}");

            // No NumberText is written when NumberName is missing or empty.
            lua.CreateLabObject("unnumbered1", 1, "", absent);
            lua.CreateLabObject("unnumbered2", 1, "", empty);

            Assert.False(absent.ContainsKey("NumberText"));
            Assert.False(empty.ContainsKey("NumberText"));
        }

        [Fact]
        public void NullLuagentCreatesNothing()
        {
            // A null JsonData makes CreateLabObject return an empty string and register nothing.
            Assert.Equal("", lua.CreateLabObject("null", 1, "", null));
            Assert.Empty(LabObjectManager.Instance.GetAllKeys());
        }

        [Fact]
        public void EmptyIdsAndEmptySceneGiveEmptyArrays()
        {
            // No ids and an empty scene both give empty arrays rather than null.
            Assert.Empty(lua.DestroyLabObject(new string[0]));
            Assert.Empty(lua.DestroyAllLabObject());
        }
    }
}
