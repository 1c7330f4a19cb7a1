using UnityEngine.SceneManagement;

public class GameInterfaceImp : GameInterface
{
    public GameInterfaceImp()
    {
    }

    /// <summary>
    /// Always grants a fixed 5000 coins and ignores the coins argument; nothing happens unless
    /// freeGt is FreeCoins.
    /// </summary>
    public override void AddCoins(int coins)
    {
        if (GameMgr.Instance.freeGt == FreeGetType.FreeCoins)
        {
            // In the garage, the tip and both coin labels are refreshed too. Elsewhere the coins
            // are only added.
            if (SceneManager.GetActiveScene().name == "Garage")
            {
                PlayerManager.Instance.AddCoins(5000);
                TipViewPresenter.Instance.UpdateTipMessage("Got " + 5000 + " Coins.");
                PanelBase<CarsViewPresenter>.Instance.UpdateCoin();
                PanelBase<MapViewPresenter>.Instance.UpdateCoins();
            }
            else
                PlayerManager.Instance.AddCoins(5000);
        }
    }
}
