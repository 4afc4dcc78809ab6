/*
 * Common settings: CVLabCommon, marked for registration, is what the container resolves for
 * IVLabCommon, and it reports local resources and the 3D application type as fixed values.
 */
namespace NDVLab
{
    public enum ApplicationType
    {
        VLABTHREED
    }

    /// <summary>
    /// 程序的公共设置
    /// </summary>
    public interface IVLabCommon
    {
        bool UseLocalResource { get; }
        ApplicationType ApplicationType { get; }
    }

    [Autofac.RegisterAttribute]
    class CVLabCommon : IVLabCommon
    {
        public bool UseLocalResource
        {
            get { return true; }
        }

        public ApplicationType ApplicationType
        {
            get { return ApplicationType.VLABTHREED; }
        }
    }
}
