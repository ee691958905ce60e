/// <summary>
/// A Buffer subclass adding no members beyond an empty constructor.
/// </summary>
public class AchievementBuffer : Buffer
{
    public AchievementBuffer()
    {
    }
}
