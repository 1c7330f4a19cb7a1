using UnityEngine.UI;

/// <summary>
/// A button callback for PanelBase.RegisterBtn.
/// </summary>
public delegate void RegisterButton(Button btn);
