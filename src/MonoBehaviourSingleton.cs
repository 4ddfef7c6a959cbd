using UnityEngine;

/// <summary>
/// Lookup order: the cached instance, then an existing scene object, then a new GameObject named
/// after the type.
/// </summary>
public class MonoBehaviourSingleton<TSelfType> : MonoBehaviour where TSelfType : MonoBehaviour
{
	private static TSelfType instance;
	public static TSelfType Instance
	{
		get
		{
			// If it hasn't been set yet
			if (instance == null)
			{
				// Attempt to find the object if it exists already
				instance = (TSelfType) FindObjectOfType(typeof(TSelfType));
				// If it is still null, create a new instance
				if (instance == null)
				{
					instance = new GameObject(typeof(TSelfType).Name).AddComponent<TSelfType>();
				}
			}
			// Ensure that we don't get destroyed on load!
			DontDestroyOnLoad(instance.gameObject);
			return instance;
		}
	}
}
