/*
 * Supplies the single stage root that devices hang under, and records a newly created device in
 * the lab model.
 */
using LabModel_2_0_0;
using UnityEngine;

namespace NDVLab.VLabApplication
{
    public static class VLabApplication
    {
        /// <summary>
        /// 舞台：唯一的根节点
        /// </summary>
        public static class GameStage
        {
            /// <summary>
            /// Created once, when GameStage is first used, so RootTransform always returns the same
            /// transform.
            /// </summary>
            private static readonly Transform root = new GameObject("GameStage").transform;

            public static Transform RootTransform()
            {
                return root;
            }
        }
    }

    public static class ApplicationImpl
    {
        /// <summary>
        /// 把新器件记入实验模型
        /// </summary>
        public static void LabObjectCreateByLua(string guid, string type, string json)
        {
            // Registers a fresh record under guid, replacing any record already there, so its
            // slave list starts empty.
            LabModelInstance.Instance.sceneModelInstance.equipObjectModelInstance.AddEquipObjectInstance(new EquipObjectInstance(guid));
        }
    }
}
