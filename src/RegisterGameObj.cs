using UnityEngine;

/// <summary>
/// A button callback for PanelBase.RegisterBtn.
/// </summary>
public delegate void RegisterGameObj(GameObject go);
