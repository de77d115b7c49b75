/*
 * Works like the plain video-ad button, but a confirmation menu comes before the video is played.
 */
using UnityEngine;

public class StartVideoAdPremium : MonoBehaviour {
	public GameObject InactiveBtn;
	public GameObject ActiveBtn;

	public GameObject ConfirmMenu;

	void Start () {
		// On that platform the button stays only for premium users.
		if(PlatformChecker.wp8platform && Constants.IsPremium == false)
			this.gameObject.SetActive(false);
	}

	void Awake()
	{
		AdController.Cache();
	}

	void Update () {
		if(AdController.VideoExist()){
			ActiveBtn.SetActive(true);
			InactiveBtn.SetActive(false);
		}
		else
		{
			ActiveBtn.SetActive(false);
			InactiveBtn.SetActive(true);
		}
	}

	public void InActiveClick(){
		MapCore.InterfaceManager.ShowInterface("AdVideoDialog");
	}

	public void ActiveClick(){
		ConfirmMenu.SetActive (true);
	}

	public void CloseConfirmMenu(){
		ConfirmMenu.SetActive (false);
	}

	public void StartVideo(){
		// The confirmation menu closes before the ad starts.
		ConfirmMenu.SetActive (false);
		AdController.ShowVideoAd();
	}

	void OnDestroy()
	{
		AdController.isMainmenu = false;
	}
}
