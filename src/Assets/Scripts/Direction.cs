namespace Assets.Scripts
{
    /// <summary>
    /// The eight directions a moving trap can take.
    /// </summary>
    public enum Direction
    {
        Top,
        TopRight,
        Right,
        BottomRight,
        Bottom,
        BottomLeft,
        Left,
        TopLeft
    }
}
