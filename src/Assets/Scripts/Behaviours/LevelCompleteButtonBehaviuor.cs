/*
 * Extends the numbered level button with up to three star sprites filled from the level's rating.
 */
using Assets.Scripts.Menu;
using UnityEngine;

namespace Assets.Scripts.Behaviours
{
    public class LevelCompleteButtonBehaviuor : LevelGridButtonBehaviuor
    {
        public Sprite StarFilled;

        public virtual void Init(BaseGridBehaviour grid, int levelNumber, int rating)
        {
            base.Init(grid, levelNumber);

            // Stars fill in order: rating 2 fills Star1 and Star2, anything above 2 fills all
            // three, and 0 or less fills none.
            if (rating > 0)
            {
                Utility.GetChildObject(gameObject, "Star1").GetComponent<SpriteRenderer>().sprite = StarFilled;
            }
            if (rating > 1)
            {
                Utility.GetChildObject(gameObject, "Star2").GetComponent<SpriteRenderer>().sprite = StarFilled;
            }
            if (rating > 2)
            {
                Utility.GetChildObject(gameObject, "Star3").GetComponent<SpriteRenderer>().sprite = StarFilled;
            }
        }
    }
}
