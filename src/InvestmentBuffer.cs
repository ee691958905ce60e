/// <summary>
/// Extends Buffer without adding state or behavior; its constructor is empty.
/// </summary>
public class InvestmentBuffer : Buffer
{
    public InvestmentBuffer()
    {
    }
}
