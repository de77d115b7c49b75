/*
 * Shows a pause dialog when the app comes back from being paused on WP8Player, and hides it on
 * resume; both steps also report timing to GoogleAnalytics.
 */
using UnityEngine;

public class GamePause : MonoBehaviour
{
    private bool pausecheck;
 
    /// <summary>
    /// Unity calls this on both pause and return, but only a pause sets the flag; Update reads the
    /// flag and clears it on WP8Player.
    /// </summary>
    void OnApplicationPause(bool paused) 
    {
        if (paused)
        {
            pausecheck = true;
        }

        GoogleAnalytics.TimeEvent();
    }

    public void Pause()
    {
        Persistant.Splash.ShowDialog(GlobalSettings.Localization["ui-errordialog-header-pause"], GlobalSettings.Localization["ui-errordialog-label-pause"],
    GlobalSettings.Localization["ui-errordialog-contunuebutton"], null, "resume");
    }

    public void Resume()
    {
        GoogleAnalytics.playerbacktogame = true;
        GoogleAnalytics.TimeEvent();
        Persistant.Splash.HideDialog();
    }

    private void Update()
    {
		if (Application.platform == RuntimePlatform.WP8Player)
		{
	        if (this.pausecheck && ! Application.loadedLevelName.Contains("Menu"))
	        {
				if(Application.platform == RuntimePlatform.WP8Player)
				{
					// Devices with 512 MB of memory or less quit instead of pausing while a level
					// whose name contains "battle" is loaded.
					if (SystemInfo.systemMemorySize > 512)
					{
						Pause();
					}
					else
					{
						if (Application.loadedLevelName.Contains("battle"))
						{
							Application.Quit();
						}
						else
						{
							Pause();
						}
					}
				}
				else
				{
					Pause();
				}
	        }

	        this.pausecheck = false;
		}
    }
}
