/// <summary>
/// A button callback for PanelBase.RegisterBtn.
/// </summary>
public delegate void RegisterName(string name);
