/*
 * Sends a what's-new request to the server, tagged with the analytics id and a code chosen by
 * platform and build flags.
 */
using UnityEngine;

public class WhatsNewServer : MonoBehaviour
{

    public static void WhatsNewCall()
    {
		if (Application.platform == RuntimePlatform.WindowsEditor)
			Server.SendMsgToServer (GoogleAnalytics.id + "<RUFTP><WaitForWhatsNew>");
		else if(Constants.IsPolishVersion)
			Server.SendMsgToServer (GoogleAnalytics.id + "<POL><WaitForWhatsNew>");
		else if(Constants.IsPremium)
			Server.SendMsgToServer (GoogleAnalytics.id + "<AM><WaitForWhatsNew>");
		else
			Server.SendMsgToServer (GoogleAnalytics.id + "<RUFTP><WaitForWhatsNew>");
		// The flag may still be set from an earlier reply, because the request runs on its own
		// thread; here it is only cleared.
		if(Server.recieveWhatsNew){
			Server.recieveWhatsNew = false;
		}
	}


}
