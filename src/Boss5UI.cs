/// <summary>
/// Boss 5's start and end pop-ups (see BossUI).
/// </summary>
public class Boss5UI : BossUI
{
}
