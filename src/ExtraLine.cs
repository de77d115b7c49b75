/*
 * Shows a server-supplied text line in a label and plays one of two animations, depending on its
 * length. A coroutine polls the server every ten seconds by sending a request and then reading the
 * shared Server flag.
 */
using UnityEngine;
using System.Collections;

public class ExtraLine : MonoBehaviour {

	public UILabel ExtraLineLabel;

	public static Animator ExtraAnimator;

	void Start(){
		ExtraAnimator = GetComponent<Animator>();
		StartCoroutine (SendAndRecieve());
	}

	public void SetExtraLine(string extraLine){
		ExtraLineLabel.text = extraLine;
		if (extraLine.Length > 100){
			ExtraAnimator.Play("ExtraLineAnim");
		}
		else{
			ExtraAnimator.Play("FastExtraLineAnim");
		}
	}

	private IEnumerator SendAndRecieve ()
	{
		if (Application.platform == RuntimePlatform.WindowsEditor)
			Server.SendMsgToServer (GoogleAnalytics.id + "<RUFTP><WaitForInfo>");
		else if(Constants.IsPolishVersion)
			Server.SendMsgToServer (GoogleAnalytics.id + "<POL><WaitForInfo>");
		else if(Constants.IsPremium)
			Server.SendMsgToServer (GoogleAnalytics.id + "<AM><WaitForInfo>");
		else
			Server.SendMsgToServer (GoogleAnalytics.id + "<RUFTP><WaitForInfo>");
		// Sending runs on another thread, so the flag checked here reflects an earlier reply.
		// Clearing it keeps the same line from being shown again.
		if(Server.recieveExtraLine){
			SetExtraLine(Server.ExtraLineString);
			Server.recieveExtraLine = false;
		}
		yield return new WaitForSeconds (10);
		StartCoroutine(SendAndRecieve());
	}

}
