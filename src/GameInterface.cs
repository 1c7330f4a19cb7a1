/// <summary>
/// What the game is paid through: the registered interface gets the reward of a watched video.
/// </summary>
public abstract class GameInterface
{
    public static GameInterface Instance;

    public void SetInterface(GameInterface gi)
    {
        Instance = gi;
    }

    public abstract void AddCoins(int coins);
}
