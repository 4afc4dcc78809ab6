/*
 * Message bus. SendMsgByChannel passes its channel and SendMsgUI passes null to each OnMessage
 * subscriber; with no subscriber the message is dropped.
 */
using System;

namespace NDVLab.LabEvent
{
    public enum MsgChannel
    {
        SceneObjecChannel,
        CommonMeaasge
    }

    /// <summary>
    /// 框架的消息总线：每条消息交给 OnMessage 的订阅者（UI 消息的频道为 null）
    /// </summary>
    public static class VLabMsgUtil
    {
        /// <summary>
        /// The channel is nullable so that UI messages, sent with null, can be told apart.
        /// </summary>
        public static event Action<MsgChannel?, string, object> OnMessage;

        public static void SendMsgByChannel(MsgChannel channel, string msg, object data)
        {
            OnMessage?.Invoke(channel, msg, data);
        }

        public static void SendMsgUI(string msg, object data)
        {
            OnMessage?.Invoke(null, msg, data);
        }
    }
}
