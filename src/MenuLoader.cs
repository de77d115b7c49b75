/*
 * Drives the main menu scene: on Awake it applies the saved language's font, scales the menu for
 * the phone layout, hides buttons per build flags and platform, and checks for an existing save.
 * Button handlers set the static CampaignIndex and then run the NewGame coroutine, which shows the
 * splash, creates the game and loads the next scene. Back navigation works by checking which panel
 * is fully visible and reversing its tween. A static, once-only setup subscribes to the
 * billing-ready event so purchases can be restored.
 */
using System.Collections;
using UnityEngine;

public class MenuLoader : MonoBehaviour
{
	/// <summary>
	/// Static so it survives into NewGame and across scene loads; 1 selects the tutorial campaign
	/// and 0 the normal one, and it is passed to GameCore.Create.
	/// </summary>
	public static int CampaignIndex = 0;

	[SerializeField]
	private float _tabletScale = 0.8f;

	[SerializeField]
	private MainMenuScreens _tabletScreens;

	[SerializeField]
	private GameObject _menuRoot;

	[SerializeField]
	private GameObject MainFont;
	[SerializeField]
	private GameObject EngRusFont;
	[SerializeField]
	private GameObject PolishFont;
	
	public GameObject PolishLangButton;
	public GameObject ReadBooksButton;
	public int introcomplite;
	
	public static bool isnewgame;

	public enum ForceStationName
	{
		None,
		Station1,
		Station2
	}

	private MainMenuScreens Screens
	{
		get
		{
			return _tabletScreens;
		}
	}

	/// <summary>
	/// Static guard so the billing subscription is added once per process, even if the menu scene
	/// is loaded again and Start runs again.
	/// </summary>
	private static bool _initialized;

	public static void StaticInitialize()
	{
		if (_initialized)
		{
			return;
		}
		_initialized = true;

		PurchaseManager.Invalidate();
		Unibiller.onBillerReady += Unibiller_onBillerReady;
	}

	void Start ()
	{
		StaticInitialize();
	}

	void Awake()
	{
		// Separate checks, but CurrentLanguage holds one value, so at most one branch runs; it
		// reapplies the saved language's font atlas before any label is drawn.
		if (GlobalSettings.Localization.CurrentLanguage == GameLocalization.Language.Rus) 
		{
			SetLocalizationRussian();
		}
		if (GlobalSettings.Localization.CurrentLanguage == GameLocalization.Language.Pol) 
		{
			SetLocalizationPolish();
		}
		if (GlobalSettings.Localization.CurrentLanguage == GameLocalization.Language.En) 
		{
			SetLocalizationEnglish();
		}
			
		// Read once here; NewGame uses this cached value to choose between the map and the intro
		// video, and GetInt returns 0 when the key was never saved.
		introcomplite = PlayerPrefs.GetInt ("IntroComplite");
		// WaitForSeconds in NewGame runs on scaled time, so a time scale left at 0 by an earlier
		// scene would keep the splash delay from ever ending.
		Time.timeScale = 1;
			
		if (Constants.IsPremium) 
		{
			PolishLangButton.SetActive (false);
		}
		
		// Phone layout shrinks the whole menu uniformly, e.g. with the default 0.8 every axis of
		// the root becomes 0.8.
		Vector3 scale = (GlobalSettings.UILayout == UILayout.Phone)
			? Vector3.one * _tabletScale
			: Vector3.one;
		_menuRoot.transform.localScale = scale;
		
		Initialize();

		UpdateLocks();

		if (Constants.IsSamsung || Constants.IsMagicSamsung) 
		{
			Screens.RateButton.gameObject.SetActive(false);
		}
		
		// On every platform except WP8 this hides ExtrasButton again after UpdateLocks, so there
		// it stays hidden until the back handler calls UpdateLocks.
		if (Application.platform != RuntimePlatform.WP8Player) 
		{
			if (Constants.IsPremium || Constants.IsPolishVersion) 
			{
				Screens.RestorePurchaiseButton.gameObject.SetActive(false);
			}
			Screens.ExtrasButton.gameObject.SetActive(false);
		}
		else
		{
			Screens.RestorePurchaiseButton.gameObject.SetActive(false);
		}

		if (Constants.IsPremium || Constants.IsPolishVersion) 
		{
			Screens.ChaptersButton.gameObject.SetActive(false);
		}

		// Tables are repositioned after the buttons are toggled so that the remaining buttons
		// close up the gaps left by hidden ones.
		Screens.MainMenuTable.Reposition();
		Screens.OptionsMenuTable.Reposition();
		
		Persistant.Splash.Hide();
	}

	private void UpdateLocks()
	{
		// The extras menu is allowed only on WP8 or in the Windows editor; the star marker shows
		// only when the lock-screen database reports new images.
		bool allowExtrasMenu = (Application.platform == RuntimePlatform.WP8Player) || 
			(Application.platform == RuntimePlatform.WindowsEditor);
		
		Screens.ExtrasButton.gameObject.SetActive(allowExtrasMenu);

		if (allowExtrasMenu)
		{
			Screens.ExtraStars.gameObject.SetActive(LockScreenDataBase.AnyNewImages());
		}
	}
	
	public void TutorialLocalStart()
	{
		VideoController.start1video = true;
		GlobalTutorial.tutorialcount = 0;
		CampaignIndex = 1;
		StartNewGame();
	}

	public void StartTutorial()
	{
		// An unset key reads as 0, so a first-time player goes straight into the tutorial; once
		// the key is 1, the tutorial load panel is opened instead.
		if (PlayerPrefs.GetInt("TutorialStart") != 1) 
		{
			TutorialLocalStart();
		}
		else
		{
			if (!Screens.TutorialLoadMenuTween.enabled)
			{
				Screens.TutorialLoadPanel.enabled = true;
			}
			Screens.TutorialLoadMenuTween.PlayForward();
		}
	}

	public void TryStartNewGame()
	{
		CampaignIndex = 0;
		VideoController.start1video = true;
		StartNewGame();
	}

	public void Initialize()
	{
		LockScreenDataBase.SetStartImages();

		GameCore.VersionCheck();

		// With no save on disk, the Continue button is disabled so the load menu cannot be opened
		// empty.
		if (!GameCore.CheckSaveExistance())
		{
			Screens.ContinueGameButton.isEnabled = false;
		}
	}

	public void OpenLanguageMenu()
	{
		if (!Screens.ChangeLanguageMenu.enabled)
		{
			Screens.ChangeLanguageMenu.enabled = true;
		}
		Screens.ChangeLanguageMenu.PlayForward();
	}

	public void ContinueGame()
	{
		if (!Screens.LoadMenuTween.enabled)
		{
			Screens.LoadMenuTween.enabled = true;
		}
		Screens.LoadMenuTween.PlayForward();
	}

	/// <summary>
	/// Callers set CampaignIndex before calling this, because NewGame reads it only after the
	/// splash delay.
	/// </summary>
	public void StartNewGame()
	{
		if (GoogleAnalyticsV4.instance)
		GoogleAnalyticsV4.instance.LogEvent("User with id: " + GoogleAnalytics.id, "Start a new game ", "Current language is: " + GlobalSettings.Localization.CurrentLanguage.ToString(), 0);
		
		StartCoroutine(NewGame());
	}

	public static void Unibiller_onBillerReady(UnibillState result)
	{
		// Restore runs automatically when billing is ready, but not on iPhone or when
		// Constants.IsSamsung is set; there the user must press the restore button, which itself
		// is skipped only for IsSamsung.
		if ((Application.platform != RuntimePlatform.IPhonePlayer) && !Constants.IsSamsung)
		{
			PurchaseManager.Instance.RestorePurchases();
		}
	}

	public void RestorePurchases()
	{
		if (!Constants.IsSamsung)
		{
			PurchaseManager.Instance.RestorePurchases();
		}
	}

	public IEnumerator NewGame()
	{
		Persistant.Splash.Show();
		yield return new WaitForSeconds(Persistant.Splash.Delay);

		GameCore.Create(CampaignIndex);
		
		isnewgame = true;
		
		// Campaign 1 always plays the intro video; campaign 0 goes to the map only when the intro
		// was finished earlier, and otherwise also goes to the video.
		if (CampaignIndex == 1)
		{
			Persistant.LoadLevel("motionVideo");
		}
		else
		{
			if (introcomplite == 1) 
			{
				Persistant.LoadLevel("map");
			}
			else
			{
				Persistant.LoadLevel("motionVideo");
			}
		}
	}
	
	public void PlayMenuMusic()
	{
		Persistant.Music.Play(MusicType.Menu);
	}
	
	public void PlayBattleMusic()
	{
		Persistant.Music.Play(MusicType.Battle);
	}

	/// <summary>
	/// Panels are checked in a fixed order and only the first fully opaque one is handled per
	/// press; while a panel is still fading (alpha below 1), nothing happens.
	/// </summary>
	private void OnBackButtonPush()
	{
		if (Screens.InfoPanel.alpha >= 1.0f)
		{
			Screens.InfoTween.PlayReverse();
		}
		else
			if (Screens.ConfurmationPanel.alpha >= 1.0f)
		{
			Screens.ConfurmationWindow.PlayReverse();
			Screens.PlayMenuTween.PlayForward();
		}
		else
			if (Screens.OptionsPanel.alpha >= 1.0f)
		{
			Screens.OptionsMenu.PlayReverse();
			Screens.MainMenu.PlayForward();
		}
		else 
			if (Screens.BookstorePanel.alpha >= 1.0f)
		{
			Screens.BookstoreMenu.PlayReverse();
			Screens.MainMenu.PlayForward();
			Screens.LogoTween.PlayForward();
		}
		else 
			if (Screens.ExtrasPanel.alpha >= 1.0f)
		{
			// Refreshes the extras button and star before returning, since images may have been
			// viewed inside the extras menu.
			UpdateLocks();
			Screens.ExtrasMenu.PlayReverse();
			Screens.MainMenu.PlayForward();
			Screens.LogoTween.PlayForward();
		}
		else 
			if (Screens.LoadMenuPannel.alpha >= 1.0f)
		{
			Screens.LoadMenuTween.PlayReverse();
			Screens.PlayMenuTween.PlayForward();
			Screens.LogoTween.PlayForward();
		}
		else 
			if (Screens.ChangeLanguagePanel.alpha >= 1.0f)
		{
			Screens.ChangeLanguageMenu.PlayReverse();
			Screens.OptionsMenu.PlayForward();
			Screens.LogoTween.PlayForward();
		}
		else 
			if (Screens.TutorialLoadPanel.alpha >= 1.0f)
		{
			Screens.TutorialLoadMenuTween.PlayReverse();
			Screens.PlayMenuTween.PlayForward();
			Screens.LogoTween.PlayForward();
		}
		else 
			if (Screens.PlayPanel.alpha >= 1.0f)
		{
			Screens.PlayMenuTween.PlayReverse();
			Screens.MainMenu.PlayForward();
		}
		else 
			if (Screens.MainMenuPanel.alpha >= 1.0f)
		{
			// Back on the main menu exits the application.
			Application.Quit();
		}
	}
	
	public void OpenPrivacy()
	{
		Application.OpenURL("http://www.studio-site.example/about/privacy-policy/");
	}
	
	public void OpenMetroBooks()
	{
		GoogleAnalyticsV4.instance.LogEvent("User with id: " + GoogleAnalytics.id, "Click on button", "Read books button", 0);
		// A link opens only for premium or Polish builds on iPhone or Android; on any other build
		// or platform the press is only logged.
		if (Constants.IsPremium) 
		{
			if (Application.platform == RuntimePlatform.IPhonePlayer)
			{
				Application.OpenURL("http://amzn.to/1O4R6wf");
			}
			else if (Application.platform == RuntimePlatform.Android)
			{
				Application.OpenURL("http://bit.ly/1PRPLbB");
			}	
		}
		
		if (Constants.IsPolishVersion) 
		{
			if (Application.platform == RuntimePlatform.IPhonePlayer)
			{
				Application.OpenURL("http://apple.co/1M3fV9I");
			}
			else if (Application.platform == RuntimePlatform.Android)
			{
				Application.OpenURL("http://bit.ly/1GMkaGm");
			}	
		}
	}
	
	public void OpenMetroSite()
	{
		if (Constants.IsPremium) 
		{
			Application.OpenURL("http://www.novelworld.example/");
		}
		else
		{
			Application.OpenURL("http://ru.novelworld.example/");	
		}
	}
	
	public void OpenMetroSocial()
	{
		// Premium takes precedence over the Polish flag; builds with neither flag get the fallback
		// page.
		if (Constants.IsPremium) 
		{
			Application.OpenURL("http://www.facebook.com/examplestudio");
		}
		else if (Constants.IsPolishVersion)
		{
			Application.OpenURL("http://www.facebook.com/Metro2033wars");
		}
		else
		{
			Application.OpenURL("http://vk.com/metro2033wars");
		}
	}

	public void SetLocalizationEnglish()
	{	
		// Copying atlas, bmFont and replacement into the shared MainFont switches every label that
		// references it at once; English and Russian share the same source font.
		MainFont.GetComponent<UIFont>().atlas = EngRusFont.GetComponent<UIFont>().atlas;
		MainFont.GetComponent<UIFont>().bmFont = EngRusFont.GetComponent<UIFont>().bmFont;
		MainFont.GetComponent<UIFont>().replacement = EngRusFont.GetComponent<UIFont>().replacement;
		GlobalSettings.SetLocalization (GameLocalization.Language.En);
	}

	public void SetLocalizationRussian()
	{
		MainFont.GetComponent<UIFont>().atlas = EngRusFont.GetComponent<UIFont>().atlas;
		MainFont.GetComponent<UIFont>().bmFont = EngRusFont.GetComponent<UIFont>().bmFont;
		MainFont.GetComponent<UIFont>().replacement = EngRusFont.GetComponent<UIFont>().replacement;
		GlobalSettings.SetLocalization (GameLocalization.Language.Rus);
	}

	public void SetLocalizationPolish()
	{
		MainFont.GetComponent<UIFont>().atlas = PolishFont.GetComponent<UIFont>().atlas;
		MainFont.GetComponent<UIFont>().bmFont = PolishFont.GetComponent<UIFont>().bmFont;
		MainFont.GetComponent<UIFont>().replacement = PolishFont.GetComponent<UIFont>().replacement;
		GlobalSettings.SetLocalization (GameLocalization.Language.Pol);
	}

	public void OnRatePush()
	{
		UniRate.Instance.RateIfNetworkAvailable();
	}
	
	public void EventsClick()
	{
	}

	void Update ()
	{
		// Escape is also what the Android back key reports, so both keys go through the same back
		// handler.
		if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.Escape))
		{
			OnBackButtonPush();
		}
	}
}
