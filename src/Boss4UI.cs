/// <summary>
/// Boss 4's start and end pop-ups (see BossUI).
/// </summary>
public class Boss4UI : BossUI
{
}
