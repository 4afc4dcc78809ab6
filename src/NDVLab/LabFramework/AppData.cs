/*
 * Loads the device catalogue once. The AppData field reads LabObjUnits.json from the application
 * base directory when AppData is first used, and FindObjUnit searches the resulting list of type
 * and resource-name pairs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace NDVLab.LabFramework
{
    /// <summary>
    /// 一种实验器件：类型号与资源名
    /// </summary>
    public class LabObjUnit
    {
        public int Type;
        public string ResourceName;
    }

    /// <summary>
    /// 实验器件目录，读自 LabObjUnits.json
    /// </summary>
    public class LabObjUnitManager
    {
        private readonly List<LabObjUnit> units;

        public LabObjUnitManager(string path)
        {
            // A missing or malformed file throws here, which reaches callers as a
            // TypeInitializationException from AppData.
            units = JsonConvert.DeserializeObject<List<LabObjUnit>>(File.ReadAllText(path));
        }

        public LabObjUnit FindObjUnit(int type)
        {
            // Returns the first unit with that type, or null; the tests expect type 99 to find
            // nothing.
            return FindObjUnit(x => x.Type == type);
        }

        public LabObjUnit FindObjUnit(Predicate<LabObjUnit> match)
        {
            return units.Find(match);
        }
    }

    public static class AppData
    {
        public static readonly LabObjUnitManager LabObjUnitManager = new LabObjUnitManager(Path.Combine(AppContext.BaseDirectory, "LabObjUnits.json"));
    }
}
