/*
 * Builds a device's AssetBundle path from its lower-cased resource name; for example, "Resistor"
 * gives labobject/resistor.ab.
 */
namespace Tomato.FileSystem
{
    public static class LabConstants
    {
        /// <summary>
        /// 器件资源的 AssetBundle 路径
        /// </summary>
        public static string GetLabObjABPath(string resourceName)
        {
            return "labobject/" + resourceName.ToLower() + ".ab";
        }
    }
}
