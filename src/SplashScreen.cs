/*
 * Runs the loading splash and a modal dialog on top of it, using NGUI alpha tweens for the splash,
 * a dark backdrop and the dialog. Show picks a random load screen and tip, fades in and starts a
 * timer. Hide destroys that screen, fades out and sets SplashClosed when its timer ends. The
 * _pickNewScreen flag ties the two together, so a new screen and tip are chosen only after a Hide.
 * HideDialog closes the dialog and runs the callback stored by ShowDialog once.
 */
using UnityEngine;
using System;

public class SplashScreen : MonoBehaviour
{
	[SerializeField]
	private Camera _camera;
	
	public int HintsCount;
	
	public UILabel DailyNews;
	
	private string _dailyTip;
	
	public Transform[] LoadScreens;
	
	public GameObject LoaderPoint;
	
	private GameObject LoadScreen;
	
	[SerializeField]
	private TweenAlpha _tween;
	
	[SerializeField]
	private TweenAlpha _darktween;
	
	[SerializeField]
	private TweenAlpha _dialogtween;
	
	public UILabel _dialogheader;
	
	public UILabel _dialogmainlabel;
	
	public GameObject _okbutton;
	
	public GameObject _resumebutton;
	
	private bool _pickNewScreen=true;
	
	private Action _onDialogAction;
	
	public bool SplashClosed { get; private set; }
	
	/// <summary>
	/// Total fade time; Show and Hide use the same sum for their Invoke timers.
	/// </summary>
	public float Delay { get { return _tween.delay + _tween.duration; } }
	
	//made for random number => hints and Screens
	public void DailyNewsRandom()
	{
		// Random.Range with ints excludes the upper bound, so with HintsCount 5 the index is 0 to
		// 4.
		var random=UnityEngine.Random.Range(0,this.HintsCount);
		_dailyTip=" metro_helper_tip_"+random;
		
		// Clearing the flag makes later Show calls reuse this tip and screen until Hide sets it
		// again.
		_pickNewScreen=false;
	}
	
	public void Show()
	{
		if (_pickNewScreen){
			var randomLoadScreen=UnityEngine.Random.Range(0,this.LoadScreens.Length);
			LoadScreen=NGUITools.AddChild(this.LoaderPoint,this.LoadScreens[randomLoadScreen].gameObject);
			
			DailyNewsRandom();
		}
		this.DailyNews.text=GlobalSettings.Localization.LocalizeString(_dailyTip);
		// Cancels a pending OnHide from an earlier Hide, so it cannot set SplashClosed after the
		// splash reopens.
		CancelInvoke("OnHide");
		_tween.PlayForward();
		SplashClosed = false;
		Invoke("OnShow", _tween.delay + _tween.duration);
	}
	
	public void ShowDialog(string header, string mainlabel, string buttonTitle, Action onDialogAction, string dialogkey="problem")
	{
		// The "resume" key swaps the OK button for the resume button; any other key shows OK.
		if (dialogkey=="resume"){
			_okbutton.SetActive(false);
			_resumebutton.SetActive(true);
		}
		else{
			_okbutton.SetActive(true);
			_resumebutton.SetActive(false);
		}
		_onDialogAction=onDialogAction;
		_dialogheader.text = header;
		_dialogmainlabel.text = mainlabel;
		// The title is written to the OK button's label even when the resume button is shown.
		_okbutton.GetComponent<UILabel> ().text = buttonTitle;
		_dialogtween.PlayForward ();
		
	}
	
	public void HideDialog()
	{
		_dialogtween.PlayReverse ();
		HideDark ();
		// The callback is cleared after it runs, so a second HideDialog does not repeat it.
		if(_onDialogAction != null)
		{
			_onDialogAction();
			_onDialogAction = null;
		}
		
	}
	
	public void ShowDark(){
		_darktween.PlayForward ();
	}
	
	public void HideDark(){
		_darktween.PlayReverse ();
	}
	
	/// <summary>
	/// Target of the Invoke in Show, and it does nothing.
	/// </summary>
	public void OnShow() { }
	
	public void Hide()
	{
		_pickNewScreen=true;
		if (LoadScreen!=null){
			Destroy(LoadScreen);
		}
		_tween.PlayReverse();
		Invoke("OnHide", _tween.delay + _tween.duration);
	}
	
	public void OnHide() {
		
		SplashClosed = true;
	}
	
	public void ShowInstant() {
		_camera.gameObject.SetActive(true);
		// Jumps the tween straight to its end, with no timers, and leaves SplashClosed unchanged.
		_tween.Sample(1f, true);
	}
	
	public void HideInstant() {
		_tween.Sample(0f, true);
		_camera.gameObject.SetActive(false);
	}
}
