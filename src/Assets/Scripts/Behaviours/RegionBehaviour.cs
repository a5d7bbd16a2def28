using UnityEngine;

namespace Assets.Scripts.Behaviours
{
    /// <summary>
    /// Trigger area that reports what enters and leaves it to the level, by its own name.
    /// </summary>
    public class RegionBehaviour : MonoBehaviour
    {
        public bool Active = true;

        private void OnTriggerEnter2D(Collider2D other)
        {
            if (Active)
                LevelController.CurrentLevel.HandleRegionEnter(gameObject.name, other.gameObject);
        }

        private void OnTriggerExit2D(Collider2D other)
        {
            if (Active)
                LevelController.CurrentLevel.HandleRegionExit(gameObject.name, other.gameObject);
        }
    }
}
