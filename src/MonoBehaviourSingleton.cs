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
			if (MonoBehaviourSingleton<TSelfType>.instance == null)
			{
				// Attempt to find the object if it exists already
				MonoBehaviourSingleton<TSelfType>.instance = (TSelfType) FindObjectOfType(typeof(TSelfType));
				// If it is still null, create a new instance
				if (MonoBehaviourSingleton<TSelfType>.instance == null)
				{
					MonoBehaviourSingleton<TSelfType>.instance = new GameObject(typeof(TSelfType).Name).AddComponent<TSelfType>();
				}
			}
			// Ensure that we don't get destroyed on load!
			DontDestroyOnLoad(MonoBehaviourSingleton<TSelfType>.instance.gameObject);
			return MonoBehaviourSingleton<TSelfType>.instance;
		}
	}
}
