//二周目通关类型表
public class EndPassType
{
    /// <summary>
    /// Three distinct codes counting from 0, one per ending kind.
    /// </summary>
    public const int endEnvy = 0;
    public const int endGreed = 1;
    public const int endAnger = 2;
}
