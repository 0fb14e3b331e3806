// OnEndCallback: called when a PathInterpolator reaches the end of its path.
public delegate void OnEndCallback();
