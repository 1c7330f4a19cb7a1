using UnityEngine;

/// <summary>
/// The map table, loaded by GameDataGet from Resources; row i is map i.
/// </summary>
public class MapInfoConfigSheetSerializableSet : ScriptableObject
{
    public MapInfoConfigSheet[] MapInfoConfigs;
}
