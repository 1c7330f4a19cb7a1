/// <summary>
/// A button callback for PanelBase.RegisterBtn.
/// </summary>
public delegate void RegisterBool(bool b);
