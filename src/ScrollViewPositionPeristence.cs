using UnityEngine;

public class ScrollViewPositionPeristence : MonoBehaviour
{
    public GameObject ScrollPanel;

	// Awake Gets Called When Level Select Scene is Loaded
	// Sets Scroll View for Level Selection Screen
    void Awake()
    {
        // Null means nothing has been saved yet, and then the panel keeps its scene position.
        float? position = LoadScrollPosition();
        if (position != null)
        {
            // Only the y value is restored. The x and z values keep their current values.
            Vector3 positionOfScrollPanel = new Vector3(ScrollPanel.transform.position.x, (float)position, ScrollPanel.transform.position.z);
            ScrollPanel.transform.position = positionOfScrollPanel;
        }
    }

	// OnDestroy Gets Called When Leaving the Level Selection Scene
	// Save Current Scroll View for Level Selection Screen
    void OnDestroy()
    {
        // The scroll position is saved when the object is destroyed, so a scene change stores the
        // last scroll.
        SaveScrollPosition(ScrollPanel.transform.position.y);
    }

    private void SaveScrollPosition(float scrollPosition)
    {
        ES2Settings settings = new ES2Settings(ES2Settings.SaveLocation.File);
        // Save and load must use the same key string and file location, or the value is never
        // found.
        string _key = "SCROLL_POSITION_";
        ES2.Save<float>(scrollPosition, _key, settings);
    }

    private float? LoadScrollPosition()
    {
        ES2Settings settings = new ES2Settings(ES2Settings.SaveLocation.File);
        string _key = "SCROLL_POSITION_";
        float? scrollPosition = null;
        if (ES2.Exists(_key, settings))
        {
            scrollPosition = ES2.Load<float>(_key, settings);
        }

        return scrollPosition;
    }
}
