using UnityEngine;

/// <summary>
/// On each car prefab: the body's material, which takes the car's colour.
/// </summary>
public class PlayShare : MonoBehaviour
{
    public Material bodyMaterial;

    public void SetBodyMaterialColor(Color col)
    {
        bodyMaterial.SetColor("_Color", col);
    }
}
