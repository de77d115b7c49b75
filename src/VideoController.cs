public static class VideoController
{
	public static bool start1video;
}
