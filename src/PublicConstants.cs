/// <summary>
/// Types shared across the game's scripts.
/// </summary>
public static class PublicConstants
{
	public delegate void SimpleCallback();

	public enum Character
	{
		BleedingHeart,
		ColdWarWarrior,
		Consuela
	}

	/// <summary>
	/// Flags kept in the saved game.
	/// </summary>
	public enum EpisodeFlag
	{
		E1_BleedingHeartInGreenRoom,
		E1_ConsuelaIsUnblockingToilet,
		E1_GafferDoorOpen,
		E1_GreenRoomSpeakerOpened
	}
}
