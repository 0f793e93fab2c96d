/*
 * Keeps a single instance across scene loads; any later copy destroys its own GameObject
 * immediately in Awake.
 */
using UnityEngine;

public class GlobalObject : MonoBehaviour {

	public static GlobalObject Instance
	{
		get;
		private set;
	}

	void Awake()
	{
		if (Instance)
			DestroyImmediate(gameObject);
		else
		{
			DontDestroyOnLoad(gameObject);
			Instance = this;
		}
	}

	public bool isShowAdcolony;
}
