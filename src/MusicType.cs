/// <summary>
/// Chooses the clip in MusicPlayer.Play; anything but Menu plays the battle clip.
/// </summary>
public enum MusicType
{
	Menu,
	Battle
}
