// Stand-in for NGUI's NGUITools (this game's NGUI adds SetSoundOpen to mute interface sounds).
public static class NGUITools
{
	public static float soundVolume = 1f;

	public static void SetSoundOpen(bool open)
	{
		soundVolume = open ? 1f : 0f;
	}
}
