using UnityEngine;

namespace NDVLab.LabFramework
{
    /// <summary>
    /// 实验环境：实验节点，实验场景设置之前为 null
    /// </summary>
    public static class LabEnv
    {
        /// <summary>
        /// While null, LabObjectFactory parents new objects under the GameStage root instead.
        /// </summary>
        public static GameObject NodeLab;
    }
}
