/// <summary>
/// Derives from Buffer; its only member is an empty constructor.
/// </summary>
public class ExpandBuffer : Buffer
{
    public ExpandBuffer()
    {
    }


}
