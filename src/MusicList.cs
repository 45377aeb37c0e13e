/*
 * Numbers the music tracks, from None at zero through menu, level, mode and ending themes.
 */
using UnityEngine;

public enum MusicList
{
	None	= 0,
	BossMusic = 1,
	GameOver = 2,
	LevelMusic1 = 3,
	LevelMusic2 = 4,
	LevelMusic3 = 5,
	LevelMusic4 = 6,
	LevelMusic5 = 7,
	MenuMusic = 8,
	ModeCheckpointMusic = 9,
	ModeEscapeMusic = 10,
	ModeMaseMusic = 11,
	TimeEnd = 12,
	Win = 13,
	EndGame = 14
}
