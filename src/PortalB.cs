using UnityEngine;

/// <summary>
/// The exit of a portal. PortalA pairs with every PortalB of equal durability and moves its
/// resting piece here; the exit itself keeps the panel defaults.
/// </summary>
[AddComponentMenu("NA2048/Panels/PortalB")]
public class PortalB : PanelDefinition
{
}
