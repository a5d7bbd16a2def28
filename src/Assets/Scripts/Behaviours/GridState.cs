/*
 * Two states of a grid: idle or moving.
 */
namespace Assets.Scripts.Behaviours
{
    public enum GridState
    {
        Idle,
        Moving
    }
}
