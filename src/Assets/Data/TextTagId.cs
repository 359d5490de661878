namespace Assets.Data
{
    using UnityEngine;

    /// <summary>
    /// Assigns an ID to each TextTag
    /// </summary>
    public class TextTagId : MonoBehaviour
    {
        /// <summary>
        /// Public fields, so Unity serializes them and they can be set per object in the Inspector.
        /// </summary>
        public int ID;
        public int Level;
    }
}
