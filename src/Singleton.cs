/// <summary>
/// 单例基类：首次访问时创建唯一的 Instance
/// </summary>
public class Singleton<T> where T : class, new()
{
    /// <summary>
    /// Each closed generic type keeps its own field, so LabObjectManager and LabModelInstance hold
    /// separate instances.
    /// </summary>
    private static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new T();
            }
            return instance;
        }
    }
}
