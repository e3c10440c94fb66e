/// <summary>
/// The scene that the loading screen goes on to.
/// </summary>
public enum LoadingScene
{
    Lobby,
    Game,
    Arena
}
