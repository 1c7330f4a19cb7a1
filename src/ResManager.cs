using UnityEngine;

/// <summary>
/// 资源管理: loads prefabs and clips by path through Resources.
/// </summary>
public class ResManager
{
    public static ResManager Instance;

    public ResManager()
    {
        Instance = this;
    }

    public Object LoadPrefab(string path)
    {
        return Resources.Load(path);
    }
}
