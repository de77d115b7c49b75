using UnityEngine;

/// <summary>
/// Kept across levels: the splash screen and the music.
/// </summary>
public class Persistant : MonoBehaviour
{
	[SerializeField]
	private SplashScreen _splash;

	[SerializeField]
	private MusicPlayer _music;

	private static Persistant _instance;

	public static SplashScreen Splash
	{
		get { return _instance._splash; }
	}

	public static MusicPlayer Music
	{
		get { return _instance._music; }
	}

	void Awake()
	{
		_instance = this;
		DontDestroyOnLoad(gameObject);
	}

	public static void LoadLevel(string levelName)
	{
		Application.LoadLevel(levelName);
	}
}
