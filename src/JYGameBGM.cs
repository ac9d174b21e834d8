/// <summary>
/// Persistent manager of a mini-game, left by the menus that return to the launcher.
/// </summary>
public class JYGameBGM : PersistentManager<JYGameBGM>
{
}
