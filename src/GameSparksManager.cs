using UnityEngine;

/// <summary>
/// Sits on the "APIManager" object; FacebookButton looks it up there.
/// </summary>
public class GameSparksManager : MonoBehaviour {
}
