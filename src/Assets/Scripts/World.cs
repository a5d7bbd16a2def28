namespace Assets.Scripts
{
    /// <summary>
    /// Level sets of the game; names are part of the saved keys and scene names.
    /// </summary>
    public enum World
    {
        Core,
        HardCore,
        Puzzle,
        Blueprint,
        Arcade
    }
}
