/*
 * Holds a fixed table from level number to target par, built once by the static constructor;
 * StorageController.SetContinueLevelIndex stores 0 for any level not keyed here.
 */
namespace Assets.Data
{
    using UnityEngine;
    using System.Collections.Generic;

    [System.Serializable]
    public static class TargetParCollection //Stores the optimal/target # of pips to clear a level.
    {
        /// <summary>
        /// Keys run from 6 to 17 with no gaps, so 18 counts as past the last level.
        /// </summary>
        public static Dictionary<int, int> TargetedPars;

        static TargetParCollection()
        {
            //Level#, Target Par
            TargetedPars = new Dictionary<int, int>()
            {
                {6, 2 },

                {7, 6 },
                {8, 6 },
                {9, 3 },
                {10, 4 },

                {11, 8 },
                {12, 1 },
                {13, 7 },
                {14, 3 },
                {15, 2 },
                {16, 4 },
                {17, 2 }


            };
        }
    }
}
