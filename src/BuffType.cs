/// <summary>
/// Kinds of buff, with their numbers fixed at 0 and 1.
/// </summary>
public enum BuffType
{
    Skill = 0,
    History = 1
}
