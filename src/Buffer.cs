/// <summary>
/// 店铺加成的基类（目标、扩张、投资、成就、海天盛宴）
/// </summary>
public class Buffer
{
}
