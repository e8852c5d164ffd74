using UnityEngine;

/// <summary>
/// Holds the device language ("Japanese", "English", ...) that every screen compares.
/// </summary>
public class LocalizeManager : MonoBehaviour
{
	public static string local;

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
		local = Application.systemLanguage.ToString();
	}
}
