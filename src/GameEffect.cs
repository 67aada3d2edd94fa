/// <summary>
/// The combo effect tiers that the games switch on in SetEffectLevel.
/// </summary>
public enum GameEffect
{
    Level1,
    Level2,
    Level3,
    Level4,
    Level5,
    Level6
}
