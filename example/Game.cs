/*
 * Registers with the engine stand-in every scene and prefab that the game loads: the menu side
 * (MenuScenes, which also makes the digits) and the level side (LevelScenes).
 */
namespace Host
{
	public static class Game
	{
		public static void Setup()
		{
			MenuScenes.Register();
			LevelScenes.Register();
		}
	}
}
