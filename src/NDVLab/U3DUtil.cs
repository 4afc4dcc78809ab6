/*
 * Sends application log messages to Unity's Debug log at info, warning and error level.
 */
using UnityEngine;

namespace NDVLab
{
    /// <summary>
    /// 程序日志
    /// </summary>
    public static class U3DUtil
    {
        public static void LogAppInfo(string message)
        {
            Debug.Log(message);
        }

        public static void LogAppWarn(string message)
        {
            Debug.LogWarning(message);
        }

        public static void LogAppError(string message)
        {
            Debug.LogError(message);
        }
    }
}
