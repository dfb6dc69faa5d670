/// <summary>
/// Boss 2's start and end pop-ups (see BossUI).
/// </summary>
public class Boss2UI : BossUI
{
}
