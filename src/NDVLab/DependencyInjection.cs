/*
 * Builds the Autofac container on first read of Container and keeps it for later reads. It scans
 * this assembly for classes marked with RegisterAttribute and registers each as every interface it
 * implements, sharing one instance.
 */
using Autofac;

namespace NDVLab
{
    /// <summary>
    /// 依赖注入容器：把标记了 RegisterAttribute 的类按其接口注册，各一个实例
    /// </summary>
    public static class DependencyInjection
    {
        private static IContainer container;

        public static IContainer Container
        {
            get
            {
                if (container == null)
                {
                    ContainerBuilder builder = new ContainerBuilder();
                    builder.RegisterAssemblyTypes(typeof(DependencyInjection).Assembly)
                        .Where(t => t.IsDefined(typeof(RegisterAttribute), false))
                        .AsImplementedInterfaces()
                        .SingleInstance();
                    container = builder.Build();
                }
                return container;
            }
        }
    }
}
