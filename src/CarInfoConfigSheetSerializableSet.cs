using UnityEngine;

/// <summary>
/// The car table, loaded by GameDataGet from Resources.
/// </summary>
public class CarInfoConfigSheetSerializableSet : ScriptableObject
{
    public CarInfoConfigSheet[] CarInfoConfigs;
}
