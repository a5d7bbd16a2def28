using UnityEngine;

namespace Assets.Scripts
{
    /// <summary>
    /// CompletedLevelData - class used to recieve data from level to menu
    /// </summary>
    public class CompletedLevelData : MonoBehaviour
    {
        public static CompletedLevelData Instance;
        public float LevelTime;
        public bool IsGearCollected;
        public float Height;
        public int ArcadeGearsCollected;

        /// <summary>
        /// Unity's Awake()
        /// </summary>
        private void Awake()
        {
            Instance = this;
            // Detached to the root because DontDestroyOnLoad only keeps root objects.
            gameObject.transform.parent = null;
        }

        /// <summary>
        /// Keeps this object alive across scene loads
        /// </summary>
        public void Save()
        {
            DontDestroyOnLoad(gameObject);
        }
    }
}
