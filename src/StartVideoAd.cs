/*
 * Swaps between an active and an inactive video-ad button every frame, depending on whether an ad
 * video is available.
 */
using UnityEngine;

public class StartVideoAd : MonoBehaviour {
	public GameObject InactiveBtn;
	public GameObject ActiveBtn;
	
	void Start () {
		// Awake has already run, so the ad is cached even when the object is switched off here.
		if(PlatformChecker.wp8platform)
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
	
	public void StartVideo(){
		AdController.ShowVideoAd();
	}
	
	void OnDestroy()
	{
		// Clears the main-menu flag on AdController when this button goes away.
		AdController.isMainmenu = false;
	}
}
