/*
 * Adds a scale component to a GameObject only when it has none, so repeated calls return the same
 * component.
 */
using UnityEngine;

namespace NDVLab
{
    /// <summary>
    /// 器件的缩放组件
    /// </summary>
    public class GameObjScale : MonoBehaviour
    {
        public static GameObjScale GetOrAddScaleComponent(GameObject go)
        {
            GameObjScale scale = go.GetComponent<GameObjScale>();
            if (scale == null)
            {
                scale = go.AddComponent<GameObjScale>();
            }
            return scale;
        }
    }
}
