/// <summary>
/// Callback signature that takes one integer and returns nothing.
/// </summary>
public delegate void DelegateMapSelected(int i);
