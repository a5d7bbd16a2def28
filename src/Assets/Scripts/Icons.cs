namespace Assets.Scripts
{
    /// <summary>
    /// Trap icons of the loading screen, starting at 1 and in the order of the icon sprites.
    /// </summary>
    public enum Icons
    {
        LevelEnd = 1,
        Circle,
        Spikes,
        Saw,
        SlideWall,
        DeathBall,
        JumpSpot,
        SpikeShooter,
        DoubleJump,
        Seeker,
        Shield,
        TrapButton,
        Tesla,
        PressurePlate,
        SpikeCircle
    }
}
