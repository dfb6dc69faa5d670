/// <summary>
/// Boss 3's start and end pop-ups (see BossUI).
/// </summary>
public class Boss3UI : BossUI
{
}
