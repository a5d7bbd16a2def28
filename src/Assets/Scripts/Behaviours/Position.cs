namespace Assets.Scripts.Behaviours
{
    /// <summary>
    /// Corner of a collider that a ray starts from.
    /// </summary>
    public enum Position
    {
        TopLeft,
        BottomLeft,
        TopRight,
        BottomRight
    }
}
