/*
 * Holds the saved game state: the level to continue from, per-level stats keyed by int, and the
 * language. Both constructors merge TargetParCollection.TargetedPars into the stats, so each level
 * listed there gets a LevelData whose TargetPar comes from that table and replaces any stored
 * value.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Assets.Data
{
	[System.Serializable]
	public class GameData
	{
		public int ContinueLevelIndex { get; set; }
		public Dictionary<int, LevelData> LevelStats { get; set; }
		public ELanguage CurrentLanguage { get; set; }

		public GameData()
		{
			ContinueLevelIndex = -1;
			LevelStats = new Dictionary<int, LevelData>();

			foreach (KeyValuePair<int, int> pair in TargetParCollection.TargetedPars)
			{
				if (LevelStats.ContainsKey(pair.Key))
				{
					LevelStats[pair.Key].TargetPar = pair.Value;
				}
				else
				{
					LevelData data = new LevelData();
					data.TargetPar = pair.Value;

					LevelStats.Add(pair.Key, data);
				}
			}

			CurrentLanguage = ELanguage.ENGLISH;
		}

		/// <summary>
		/// Keeps the passed dictionary itself, so the target-par merge below also changes the
		/// caller's instance.
		/// </summary>
		public GameData(int continuelevelindex, Dictionary<int, LevelData> levelstats, ELanguage lang)
		{
			ContinueLevelIndex = continuelevelindex;
			LevelStats = levelstats;

			foreach (KeyValuePair<int, int> pair in TargetParCollection.TargetedPars)
			{
				if (LevelStats.ContainsKey(pair.Key))
				{
					LevelStats[pair.Key].TargetPar = pair.Value;
				}
				else
				{
					LevelData data = new LevelData();
					data.TargetPar = pair.Value;

					LevelStats.Add(pair.Key, data);
				}
			}

			CurrentLanguage = lang;
		}

		/// <summary>
		/// Zeroes each level's attempts, best par, bombs, deaths and stars but keeps TargetPar and
		/// LevelCleared, then sets the continue index to 2 and loads scene 0.
		/// </summary>
		public void ResetStats()
		{
			foreach (KeyValuePair<int, LevelData> pair in LevelStats)
			{
				pair.Value.Attempts = 0;
				pair.Value.BestPar = 0;
				pair.Value.BombsUsed = 0;
				pair.Value.Deaths = 0;
				pair.Value.Stars = 0;
			}

			ContinueLevelIndex = 2;
			SceneManager.LoadScene(0);
		}
	}
}
