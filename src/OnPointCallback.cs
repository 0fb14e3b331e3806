// OnPointCallback: called when a PathInterpolator reaches one of its points.
public delegate void OnPointCallback(PathPointItem point);
