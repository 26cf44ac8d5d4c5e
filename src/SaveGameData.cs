using System.Collections.Generic;

/// <summary>
/// The saved game's episode flags; a flag is false until it is set.
/// </summary>
public class SaveGameData
{
	protected HashSet<PublicConstants.EpisodeFlag> Flags = new HashSet<PublicConstants.EpisodeFlag>();

	public bool GetFlag(PublicConstants.EpisodeFlag Flag)
	{
		return Flags.Contains(Flag);
	}

	public void SetFlag(PublicConstants.EpisodeFlag Flag, bool bValue)
	{
		if (bValue)
		{
			Flags.Add(Flag);
		}
		else
		{
			Flags.Remove(Flag);
		}
	}
}
