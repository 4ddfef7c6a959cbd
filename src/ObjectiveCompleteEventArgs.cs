using System;

/// <summary>
/// Sent when an objective completes; GridTransitionAnim can handle it.
/// </summary>
public class ObjectiveCompleteEventArgs : EventArgs {
}
