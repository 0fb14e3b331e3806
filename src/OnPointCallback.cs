/// <summary>
/// Called when a PathInterpolator reaches one of its points.
/// </summary>
public delegate void OnPointCallback(PathPointItem point);
