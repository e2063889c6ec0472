// Stand-in for GoKit's GoLoopType, GoUpdateType, GoShakeType and GoLookAtType (GoKit tween library):
// the values the game names.
public enum GoLoopType { RestartFromBeginning, PingPong }

/// <summary>Update runs on scaled time; TimeScaleIndependentUpdate on unscaled time.</summary>
public enum GoUpdateType { Update, TimeScaleIndependentUpdate }

public enum GoShakeType { Position }

public enum GoLookAtType { None }
