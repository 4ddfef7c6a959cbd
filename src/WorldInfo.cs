using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Serializable so worlds and their levels can be edited in the inspector.
/// </summary>
[System.Serializable]
public class WorldInfo {
    public string worldName;
    public List<LevelInfo> levelSelectionButtons; // each button holds which scene to load when clicked + other level level specific info

    void OnEnable() {
        if (worldName == null)
        {
            worldName = string.Empty;
        }
        if (levelSelectionButtons == null)
        {
            levelSelectionButtons = new List<LevelInfo>();
        }
    }
}
