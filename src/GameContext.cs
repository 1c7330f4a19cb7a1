/*
 * Bootstraps the game once: the first instance survives scene loads, sets screen and frame-rate
 * options, registers itself as the static gameContext and builds the game-wide managers, while any
 * later copy destroys its own GameObject.
 */
using UnityEngine;

public class GameContext : MonoBehaviour
{
    public static GameContext gameContext;
    public PlayShare[] prefabs;
    public GameObject[] ais;

    private void Awake()
    {
        if (GameContext.gameContext)
        {
            Object.Destroy(this.gameObject);
        }
        else
        {
            Object.DontDestroyOnLoad(this.gameObject);
            // Keeps the screen on during play.
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
            Application.targetFrameRate = 40;
            // This must be assigned before the managers are built, because the CarManager call
            // reads prefabs through this static.
            GameContext.gameContext = this;
            AppManager.SetPackage("com.overtake.racing.tarffic.car.sun");

            GameInterface gameInterface = new GameInterfaceImp();
            gameInterface.SetInterface(gameInterface);

            new GameDataGet();
            new CarManager(GameContext.gameContext.prefabs.Length);
            new PlayerManager();
            new SetManager();
            new MapManager();
            new GameMgr();
            new ResManager();
            Time.timeScale = 1f;
        }
    }
}
