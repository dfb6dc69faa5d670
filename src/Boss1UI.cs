/// <summary>
/// Boss 1's start and end pop-ups (see BossUI).
/// </summary>
public class Boss1UI : BossUI
{
}
