namespace Assets.Scripts
{
    /// <summary>
    /// Achievements; names are part of the saved keys.
    /// </summary>
    public enum Achievement
    {
        FirsBlood,
        Explorer,
        FastLearner,
        GoodStart,
        ReadyForAction,
        Navigator,
        HardCore,
        Ace,
        Discoverer,
        Diligent,
        Flash,
        Decision,
        TooEasy,
        Shortcut,
        Wise,
        ArcadeHeight1,
        ArcadeHeight2,
        ArcadeHeight3
    }
}
