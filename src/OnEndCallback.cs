/// <summary>
/// Called when a PathInterpolator reaches the end of its path.
/// </summary>
public delegate void OnEndCallback();
