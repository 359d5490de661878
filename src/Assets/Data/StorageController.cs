namespace Assets.Data
{
    using UnityEngine;
    using System.Linq;
    using System.Runtime.Serialization.Formatters.Binary;
    using System.IO;

    /// <summary>
    /// Singleton that holds the player's GameData and persists it to gamedata.dat under
    /// Application.persistentDataPath. Only Awake assigns Instance.
    /// </summary>
    public class StorageController : MonoBehaviour
    {
        /// <summary>
        /// DataStorage Class Attributes
        /// </summary>
        private GameData data;
        private static StorageController instance = null;
        public static StorageController Instance { get { return instance; } }

        /// <summary>
        /// Initializes or Loads GameData; GameData contains info about Player progress through game
        /// </summary>
        public void Awake()
        {
            // A second copy destroys its own GameObject and returns before loading, so the first
            // instance keeps its data untouched.
            if(instance != null && instance != this)
            {
                Destroy(this.gameObject);
                return;
            }

            // Must be set before Save runs, because Save is static and serializes Instance.data.
            instance = this;

            if(GameDataExists())
            {
                Load();
            }
            else
            {
                // On first run a fresh save is written at once, so the file exists on every later
                // start.
                data = new GameData();
                Save();
            }
        }

        /// <summary>
        /// Resets GameData stats
        /// </summary>
        public void ResetStats()
        {
            // Only changes the data in memory; nothing reaches the file until the next Save.
            data.ResetStats();
        }


        /// <summary>
        /// Save to gamedata.dat file; Saves GameData information
        /// </summary>
        public static void Save()
        {
            // Requires an Awake to have run first; while Instance is still null this throws.
            string path = Application.persistentDataPath + "/gamedata.dat";
            BinaryFormatter formatter = new BinaryFormatter();

            if (File.Exists(path) == false)
            {
                FileStream file = File.Create(path);
                formatter.Serialize(file, StorageController.Instance.data);
                file.Close();
            }
            else
            {
                FileStream file = File.Open(path, FileMode.Open);
                formatter.Serialize(file, StorageController.Instance.data);
                file.Close();
            }
        }

        /// <summary>
        /// Load from gamedata.dat file; Load GameData information
        /// </summary>
        private void Load()
        {
            BinaryFormatter formatter = new BinaryFormatter();
            FileStream file = File.Open(Application.persistentDataPath + "/gamedata.dat", FileMode.Open);

            GameData temp_data;
            try
            {
                temp_data = (GameData)formatter.Deserialize(file);
            }
            catch (System.Runtime.Serialization.SerializationException)
            {
                // A corrupt save starts afresh, as a missing one does.
                temp_data = new GameData();
            }
            file.Close();

            // Only these three values carry over from the file; everything else in data comes from
            // the GameData constructor.
            data = new GameData(continuelevelindex: temp_data.ContinueLevelIndex,
                                levelstats: temp_data.LevelStats,
                                lang: temp_data.CurrentLanguage);
        }

        /// <summary>
        /// GameData file path exists
        /// </summary>
        /// <returns></returns>
        private bool GameDataExists()
        {
            string path = Application.persistentDataPath + "/gamedata.dat";
            return File.Exists(path);
        }

        /// <summary>
        /// Sets the index of the level which the continue button should load
        /// </summary>
        /// <param name="newValue"></param>
        public void SetContinueLevelIndex(int newValue)
        {
            // Levels are the build indices of TargetParCollection; past the last one it is 0.
            if (TargetParCollection.TargetedPars.ContainsKey(newValue))
                data.ContinueLevelIndex = newValue;
            else
                data.ContinueLevelIndex = 0;
        }

        /// <summary>
        /// Sets the Best Par stat of the given level
        /// </summary>
        /// <param name="level"></param>
        /// <param name="newBest"></param>
        /// <returns></returns>
        public bool SetLevelBestPar(int level, int newBest)
        {
            // Returns true only when the record improves. Unlike SetLevelStars this does not call
            // Save, so the new best is written by the next Save.
            if(data.LevelStats.ContainsKey(level))
            {
                int oldBest = data.LevelStats[level].BestPar;
                // A BestPar of 0 counts as unset, so the first finished run is always recorded
                // whatever its value.
                if (newBest < oldBest|| oldBest == 0)
                {
                    data.LevelStats[level].BestPar = newBest;
                    return true;
                    
                }
                else
                {
                    data.LevelStats[level].BestPar = oldBest;
                    return false;
                }
            }
            else
            {
                Debug.Log("[GameData][SetBestPar()]: Tried to set Best Par with invalid level: " + level);
                return false;
            }           
        }

        /// <summary>
        /// Additively increases the number of attempts on the given level
        /// </summary>
        /// <param name="level"></param>
        public void AddToLevelAttempt(int level)
        {
            // Unknown levels are ignored without a log. The counter is not saved here, only on the
            // next Save.
            if (data.LevelStats.ContainsKey(level)) 
                    data.LevelStats[level].Attempts++;
        }

        /// <summary>
        /// Additively increases the number of deaths on the given level
        /// </summary>
        /// <param name="level"></param>
        public void AddToLevelDeath(int level)
        {
            if (data.LevelStats.ContainsKey(level)) 
                data.LevelStats[level].Deaths++;
        }

        /// <summary>
        /// Sets the eerned stars for the given level. Will only change if higher star amount.
        /// </summary>
        /// <param name="level"></param>
        /// <param name="amount"></param>
        public void SetLevelStars(int level, int amount)
        {
            if (data.LevelStats.ContainsKey(level))
            {
                // Stars never go down; only a higher amount is stored, and it is saved
                // immediately.
                if (amount > data.LevelStats[level].Stars)
                {
                    data.LevelStats[level].Stars = amount;
                    Save();
                }
            }
        }

        /// <summary>
        /// Increases the number of Bombs used in a given level
        /// </summary>
        /// <param name="level"></param>
        public void AddToLevelBombsUsed(int level)
        {
            if(data.LevelStats.ContainsKey(level)) 
                data.LevelStats[level].BombsUsed++;
        }
         
        /// <summary>
        /// Gets the index of the level which the continue button should load
        /// </summary>
        /// <returns></returns>
        public int GetContinueLevelIndex()
        {
            return data.ContinueLevelIndex;
        }

        /// <summary>
        /// Gets Best Par of the given level
        /// </summary>
        /// <param name="level"></param>
        /// <returns></returns>
        public int GetBestLevelPar(int level)
        {
            // -1 marks an unknown level, so callers can tell it apart from a real count or par of
            // 0.
            if (data.LevelStats.ContainsKey(level))
                return data.LevelStats[level].BestPar;
            else
                return -1;
        }

        /// <summary>
        /// Gets Target Par of the given level
        /// </summary>
        /// <param name="level"></param>
        /// <returns></returns>
        public int GetTargetLevelPar(int level)
        {
            if (data.LevelStats.ContainsKey(level))
                return data.LevelStats[level].TargetPar;
            else
                return -1;
        }
        /// <summary>
        /// Gets the Attempts of the given level
        /// </summary>
        /// <param name="level"></param>
        /// <returns></returns>
        public int GetLevelAttempts(int level)
        {
            if (data.LevelStats.ContainsKey(level))
                return data.LevelStats[level].Attempts;
            else
                return -1;
        }

        /// <summary>
        /// Gets the Deaths of the given level
        /// </summary>
        /// <param name="level"></param>
        /// <returns></returns>
        public int GetLevelDeaths(int level)
        {
            if (data.LevelStats.ContainsKey(level))
                return data.LevelStats[level].Deaths;
            else
                return -1;
        }

        /// <summary>
        /// Gets the Stars of the given level
        /// </summary>
        /// <param name="level"></param>
        /// <returns></returns>
        public int GetLevelStars(int level)
        {
            if (data.LevelStats.ContainsKey(level))
                return data.LevelStats[level].Stars;
            else
                return -1;
        }

        /// <summary>
        /// Gets the Bombs Used of the given level
        /// </summary>
        /// <param name="level"></param>
        /// <returns></returns>
        public int GetLevelBombsUsed(int level)
        {
            if (data.LevelStats.ContainsKey(level))
                return data.LevelStats[level].BombsUsed;
            else
                return -1;
        }

        /// <summary>
        /// Gets the Total Attempts
        /// </summary>
        /// <returns></returns>
        public int GetTotalAttempts()
        {
            int result = 0;
            // Sums every level in LevelStats; an empty collection gives 0.
            foreach (var value in data.LevelStats.Values)
            {
                result += value.Attempts;
            }
            return result;
        }

        /// <summary>
        /// Gets the Total Deaths 
        /// </summary>
        /// <returns></returns>
        public int GetTotalDeaths()
        {
            int result = 0;
            foreach (var value in data.LevelStats.Values)
            {
                result += value.Deaths;
            }
            return result;
        }

        /// <summary>
        /// Gets the Total Stars
        /// </summary>
        /// <returns></returns>
        public int GetTotalStars()
        {
            int result = 0;
            foreach (var value in data.LevelStats.Values)
            {
                result += value.Stars;
            }
            return result;
        }

        /// <summary>
        /// Gets the Total Bombs Used
        /// </summary>
        /// <returns></returns>
        public int GetTotalBombsUsed()
        {
            int result = 0;
            foreach (var value in data.LevelStats.Values)
            {
                result += value.BombsUsed;
            }
            return result;
        }

        /// <summary>
        /// Generates a 4-element array containing --> BombsUsed/Stars/Attempts/Deaths
        /// </summary>
        /// <param name="DropDownIndex"></param>
        /// <returns></returns>
        public int[] GetSeasonStats(int DropDownIndex)
        {
            int[] results = { 0, 0, 0, 0 };

            //Bounds for the range of levels to include in the calculations
            int lowerbound = 0; //Level #
            int upperbound = 0; //Level #

            // Each dropdown entry covers three consecutive levels, e.g. index 1 sums levels 9, 10
            // and 11. Any other index leaves lowerbound at 0, so the loop is skipped and all four
            // results stay 0.
            switch (DropDownIndex)
            {
                case 0: lowerbound = 6;
                    upperbound = 8;
                    break;
                case 1: lowerbound = 9;
                    upperbound = 11;
                    break;
                case 2: lowerbound = 12;
                    upperbound = 14;
                    break;
                case 3: lowerbound = 15;
                    upperbound = 17;
                    break;
                default: break;
            }
            
            if(lowerbound > 0)
            {
                // Stopping at the first key above upperbound assumes LevelStats yields its keys in
                // ascending order; a lower key after that would not be counted.
                foreach (int k in data.LevelStats.Keys)
                {   if (k >= lowerbound && k <= upperbound)
                    {
                        results[0] += data.LevelStats[k].BombsUsed;
                        results[1] += data.LevelStats[k].Stars;
                        results[2] += data.LevelStats[k].Attempts;
                        results[3] += data.LevelStats[k].Deaths;
                    }
                    else if (k > upperbound)
                        break;
                }
            }
            
            return results;
        }

        /// <summary>
        /// Determins 0/1/2 Star Par Rating
        /// </summary>
        /// <param name="level"></param>
        /// <param name="par"></param>
        /// <returns></returns>
        public int GetParRating(int level, int par)
        {
            //Target is the reference...we want to know if player meets target, or if they exceed target by 1 or 2 (or more)
            if (data.LevelStats.ContainsKey(level))
            {
                int target = data.LevelStats[level].TargetPar;

                // With a target of 4: a par of 4 or less gives 0, 5 or 6 gives 1, and 7 or more
                // gives 2.
                if (par <= target)
                    return 0; // 0 Stars Awarded
                else if (par > target && par < target + 3)
                    return 1; // 1 Stars Awarded
                else
                    return 2; // 2 Stars Awarded
            }
            else
            {
                // -1 tells the caller the level has no stats, distinct from any real rating.
                Debug.Log("[StorageController][GetParRating()]: Tried to get Par rating with invalid level: " + level);
                return -1;
            }
        }

        /// <summary>
        /// Sets the current language in GameData
        /// </summary>
        /// <param name="lang"></param>
        public void SetCurrentLanguage(ELanguage lang)
        {
            // Not saved here; the new language persists only once Save is called.
            data.CurrentLanguage = lang;
        }

        /// <summary>
        /// Gets the current language (stored in GameData)
        /// </summary>
        /// <returns></returns>
        public ELanguage GetCurrentLanguage()
        {
            return data.CurrentLanguage;
        }
    }
}
