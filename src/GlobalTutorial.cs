using System.Collections.Generic;

/// <summary>
/// Progress of the tutorial campaign.
/// </summary>
public static class GlobalTutorial
{
	public static int tutorialcount;
	public static int exchangecount;

	/// <summary>
	/// Tutorial steps at which the back key may close a window.
	/// </summary>
	public static List<int> TutorialCanClose = new List<int>();
}
