using System;

namespace Autofac
{
    /// <summary>
    /// 标记：DependencyInjection 按接口注册此类（本项目自有，Autofac 不提供）
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class RegisterAttribute : Attribute
    {
    }
}
