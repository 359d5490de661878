/*
 * A serializable record of one level's target par and the player's best par, attempts, deaths,
 * stars, bombs used and cleared flag.
 */
using UnityEngine;

namespace Assets.Data
{
	[System.Serializable]
	public class LevelData
	{
		public int TargetPar { get; set; }
		public int BestPar { get; set; }
		public int Attempts { get; set; }
		public int Deaths { get; set; }
		public int Stars { get; set; }
		public int BombsUsed { get; set; }
		public bool LevelCleared { get; set; }

		public LevelData()
		{
			TargetPar = 0;
			BestPar = 0;
			Attempts = 0;
			Deaths = 0;
			Stars = 0;
			BombsUsed = 0;
			// A record made here counts as cleared; the other constructor takes the flag as given.
			LevelCleared = true;
		}

		public LevelData(int target, int best, int attempts, int deaths, int stars, int bombsused, bool levelcleared)
		{
			TargetPar = target;
			BestPar = best;
			Attempts = attempts;
			Deaths = deaths;
			Stars = stars;
			BombsUsed = bombsused;
			LevelCleared = levelcleared;
		}
	}
}
