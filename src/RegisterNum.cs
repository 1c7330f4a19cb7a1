/// <summary>
/// A button callback for PanelBase.RegisterBtn.
/// </summary>
public delegate void RegisterNum(int num);
