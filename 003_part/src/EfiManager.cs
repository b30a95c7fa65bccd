using UnityEngine;

// Keeps the player that the level's effects attach to; the player registers itself in its Start.
public static class EfiManager
{
	public static Transform player;

	public static void attachPlayer(Transform playerTransform)
	{
		player = playerTransform;
	}
}
