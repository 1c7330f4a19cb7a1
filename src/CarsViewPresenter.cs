/*
 * Drives the garage screen, where the player browses cars, buys locked ones, upgrades four stats
 * and repaints the body. Awake wires every button to a handler. ShowPanel then instantiates the
 * current car's prefab under CarPos and fills the stat texts and bars through ShowCar and
 * UpdateInfo. Browsing, buying, upgrading and painting all read and write
 * CarManager.Instance.currentCar and currentColor, while coins live on PlayerManager, so each
 * purchase handler refreshes the labels afterwards. The color and upgrade sub-panels share the
 * screen, and opening either one first hides the other.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class CarsViewPresenter : PanelBase<CarsViewPresenter>
{

    public Button btnBack;
    public Button btnNext;
    public Button btnBuyCar;
    public Button btnGetFree;

    public Button btnNextCar;
    public Button btnPreCar;
    public Button btnUp;
    public Button btnColor;
    public Button btnApplyColor;
    public Button btnUpSpeed;
    public Button btnUpBrake;
    public Button btnUpFuel;
    public Button btnUpAcc;
    public Button btnSet;
    public Button btnRate;
    public Button btnShare;

    public Button btnOpenShop1;

    public Button btnLevel;
    public Button btnRank;
    /// <summary>
    /// Swatch buttons. The paint each one previews is its own image color, read once in Awake.
    /// </summary>
    public Button[] btnColors;

    public Text txtCarCoin;

    public Text txtSpeed;
    public Text txtFuel;
    public Text txtBrake;
    public Text txtAcc;

    public Text txtSpeed2;
    public Text txtAcc2;
    public Text txtBrake2;
    public Text txtFuel2;

    public Text txtNextSpeed;
    public Text txtNextAcc;
    public Text txtNextBrake;
    public Text txtNextFuel;
    public Text txtPlayerCoin;
    public Text txtSpeedUpCoins;
    public Text txtBrakeUpCoins;
    public Text txtFuelUpCoins;
    public Text txtAccUpCoins;

    public Text txtLevel;
    public Text txtAccLevel;
    public Text txtFuelLevel;
    public Text txtBrakeLevel;
    public Text txtSpeedLevel;

    public Image imgSpeed;

    public Image imgBrake;

    public Image imgFuel;
    public Image imgAcc;

    public Image imgSpeed2;
    public Image imgBrake2;
    public Image imgFuel2;
    public Image imgAcc2;

    public Image imgColor;
    public Image imgLevel;
    public Image imgUpContainer;

    public Image imgbottomUnLocked;


    /// <summary>
    /// Shown over a locked car by the Lock setter.
    /// </summary>
    [SerializeField]
    private GameObject objLock;
    /// <summary>
    /// Anchor the showroom car is parented to. ShowPanel activates it, and HidePanel deactivates it
    /// after destroying the car.
    /// </summary>
    [SerializeField]
    private Transform CarPos;

    /// <summary>
    /// The single instantiated car model, or null after DestroyCar. ShowCar replaces it each time.
    /// </summary>
    [HideInInspector]
    public GameObject CurrCarObj;
    /// <summary>
    /// Taken from CurrCarObj in ShowCar. The color methods call it, so they need a car to have been
    /// shown first.
    /// </summary>
    private PlayShare playShare;
    public UpSuccessAni imgAccUpSucc;
    public UpSuccessAni imgFullUpSucc;

    public UpSuccessAni imgBrakeUpSucc;

    public UpSuccessAni imgSpeedUpSucc;
    public TipViewPresenter tipViewPresenter;
    /// <summary>
    /// Registers handlers once per instance. btnNextCar and btnPreCar share one handler and pass
    /// true or false to choose the direction. Share and rate go straight to AppManager, without the
    /// click sound the other handlers play.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        RegisterBtn(btnNext, OnBtnNextClick);
        RegisterBtn(btnUp, OnBtnUpClick);
        RegisterBtn(btnColor, OnBtnColorClick);
        RegisterBtn(btnBuyCar, OnBtnBuyCarClick);
        RegisterBtn(btnBack, OnBtnBackClick);
        RegisterBtn(btnNextCar, OnBtnNextOrPreCarClick, true);
        RegisterBtn(btnPreCar, OnBtnNextOrPreCarClick, false);
        RegisterBtn(btnApplyColor, OnApplyColorClick);
        RegisterBtn(btnUpSpeed, OnBtnUpSpeedClick);
        RegisterBtn(btnUpBrake, OnBtnUpBrakeClick);
        RegisterBtn(btnUpFuel, OnBtnUpFuelClick);
        RegisterBtn(btnUpAcc, OnBtnUpAccClick);
        RegisterBtn(btnSet, OnBtnSetClick);
        RegisterBtn(btnShare, AppManager.ShareOther);
        RegisterBtn(btnRate, AppManager.RateGame);
        RegisterBtn(btnGetFree, OnBtnFreeCoinsClick);
        RegisterBtn(btnOpenShop1, OnBtnOpenShopClick);
        RegisterBtn(btnRank, OnBtnRankClick);
        RegisterBtn(btnLevel, OnBtnLevelRank);
        // Each swatch is bound to the color its image has at this moment, so tinting a swatch
        // later in code does not change the paint it applies.
        for (int i = 0; i < btnColors.Length; i++)
        {
            RegisterBtn(btnColors[i], OnBtnColorClick, btnColors[i].image.color);

        }
        
        // Initialised here, while the handlers below reach the tip panel through
        // TipViewPresenter.Instance.
        tipViewPresenter.Init();

    }
    private void OnBtnLevelRank()
    {
        AppManager.ShowAchievementsRequested(PlayerManager.Instance.MapLevel);
    }
    private void OnBtnRankClick()
    {
        AppManager.ShowLeaderboardsRequested(PlayerManager.Instance.MapLevel, 1);
    }
    /// <summary>
    /// With the color panel open, Back cancels painting: the car's saved color goes back on the
    /// model and the panel closes, leaving the garage open. Only with that panel closed does Back
    /// leave for the menu.
    /// </summary>
    private void OnBtnBackClick()
    {
        SoundManager.Instance.PlayAudio("click");
        if (imgColor.gameObject.activeSelf)
        {
            ShowCarColor();
            ShowOrHideColor();
        }
        else
        {
            HidePanel();
            PanelBase<MenuViewPresenter>.Instance.ShowPanel();
        }
    }

    private void OnBtnColorClick()
    {
        SoundManager.Instance.PlayAudio("click");
        // Locked cars cannot be painted, so the tip is shown instead.
        if (CarManager.Instance.currentCar.Locked)
        {
            TipViewPresenter.Instance.UpdateTipMessage("Locked");
        }
        else
        {
            imgUpContainer.gameObject.SetActive(false);

            ShowOrHideColor();
        }
    }

    /// <summary>
    /// Toggles the upgrade container. Opening it first hides the color panel and its apply button
    /// so the two never overlap.
    /// </summary>
    private void OnBtnUpClick()
    {
        SoundManager.Instance.PlayAudio("click");
        if (!imgUpContainer.gameObject.active)
        {
            imgColor.gameObject.SetActive(false);
            btnApplyColor.gameObject.SetActive(false);
            imgUpContainer.gameObject.SetActive(true);

        }
        else
        {
            imgUpContainer.gameObject.SetActive(false);

        }
    }


    /// <summary>
    /// Leaves the garage for map selection. HidePanel also destroys the showroom car.
    /// </summary>
    private void OnBtnNextClick()
    {
        SoundManager.Instance.PlayAudio("click");
        HidePanel();
        PanelBase<MapViewPresenter>.Instance.ShowPanel();
        PanelBase<MapViewPresenter>.Instance.ShowSelectByCar();
        PanelBase<MapViewPresenter>.Instance.ShowSelectByMode();
    }

    /// <summary>
    /// Previews a swatch only: the model and currentColor change, but the car's saved Color does
    /// not until OnApplyColorClick succeeds. Back, or showing another car, restores the saved
    /// color.
    /// </summary>
    private void OnBtnColorClick(Color col)
    {
        SoundManager.Instance.PlayAudio("click");
        playShare.SetBodyMaterialColor(col);
        CarManager.Instance.currentColor = col;
        btnApplyColor.gameObject.SetActive(true);
    }
    private void OnBtnNextOrPreCarClick(bool isNextCar)
    {
        SoundManager.Instance.PlayAudio("click");
        if (isNextCar)
        {
            ShowNextCar();
        }
        else
        {
            ShowPreCar();
        }
    }
    /// <summary>
    /// The strict comparison means coins equal to the price are enough: with 800 coins and a price
    /// of 800 the balance goes to 0, and with 700 only the tip appears and nothing changes. The
    /// price is subtracted from player.Coins directly here.
    /// </summary>
    private void OnBtnBuyCarClick()
    {
        SoundManager.Instance.PlayAudio("click");
        if (PlayerManager.Instance.player.Coins < CarManager.Instance.currentCar.price)
        {
            TipViewPresenter.Instance.UpdateTipMessage("NOT Enough Coins");
            return;
        }
        CarManager.Instance.currentCar.Locked = false;
        // Setting Lock to false hides the lock overlay and brings back btnNext.
        Lock = CarManager.Instance.currentCar.Locked;
        PlayerManager.Instance.player.Coins -= CarManager.Instance.currentCar.price;
        UpdateCoin();
        TipViewPresenter.Instance.UpdateTipMessage("Unlock Success");
    }
    /// <summary>
    /// Records the free-coin reward type on GameMgr before AppManager.GetFreeCoins runs.
    /// </summary>
    private void OnBtnFreeCoinsClick()
    {
        SoundManager.Instance.PlayAudio("click");
        GameMgr.Instance.freeGt = FreeGetType.FreeCoins;
        AppManager.GetFreeCoins();
    }
    /// <summary>
    /// Painting costs a fixed 500 coins, paid through GetCoins. Only when that returns true is the
    /// previewed currentColor copied into the car's saved Color, after which ShowOrHideColor
    /// toggles the color panel. On failure the preview stays on the model.
    /// </summary>
    private void OnApplyColorClick()
    {
        SoundManager.Instance.PlayAudio("click");
        if (PlayerManager.Instance.GetCoins(500))
        {
            UpdateCoin();
            CarManager.Instance.currentCar.Color = CarManager.Instance.currentColor;
            TipViewPresenter.Instance.UpdateTipMessage("Success");
            ShowOrHideColor();
        }
        else
        {
            TipViewPresenter.Instance.UpdateTipMessage("NOT Enough Coins");
        }
    }
    /// <summary>
    /// Closes the upgrade container before opening settings.
    /// </summary>
    private void OnBtnSetClick()
    {
        SoundManager.Instance.PlayAudio("click");
        imgUpContainer.gameObject.SetActive(false);
        PanelBase<SetViewPresenter>.Instance.ShowSetting();
    }


    

    private void OnBtnOpenShopClick()
    {
        SoundManager.Instance.PlayAudio("click");
        PanelBase<ShopViewPresenter>.Instance.ShowPanel();
    }

    /// <summary>
    /// Does nothing when no car is shown. Clearing the field afterwards lets the null check work on
    /// the next call.
    /// </summary>
    public void DestroyCar()
    {
        if (null != CurrCarObj)
        {
            Destroy(CurrCarObj);
            CurrCarObj = null;
        }
    }
    /// <summary>
    /// CarPos is activated before ShowCurrCar so the new model is parented under an active anchor.
    /// Background music starts only when the music source has no clip yet, so returning to the
    /// garage does not restart a track already set.
    /// </summary>
    public void ShowPanel()
    {
        UIGameObject.SetActive(true);
        CarPos.gameObject.SetActive(true);
        ShowCurrCar();
        UpdateCoin();
        ShowPlayerLevel(PlayerManager.Instance.player.CurLevel, PlayerManager.Instance.player.CurrentExp, PlayerManager.Instance.player.needExp);
        if (null != SoundManager.Instance && null == SoundManager.Instance.musicAudioCSource.clip)
        {
            SoundManager.Instance.PlayBGM("BGM0");
            SoundManager.Instance.BGMVolume = 1f;
        }
        GameMgr.Instance.menuBack = true;
    }
    /// <summary>
    /// Destroying the model here means every ShowPanel instantiates a fresh one.
    /// </summary>
    public void HidePanel()
    {
        UIGameObject.SetActive(false);
        DestroyCar();
        CarPos.gameObject.SetActive(false);
        PanelBase<SetViewPresenter>.Instance.HidePanel();
    }
    /// <summary>
    /// Fill is the exp ratio; for example, 30 of 120 exp fills a quarter of the bar.
    /// </summary>
    public void ShowPlayerLevel(int level, float currentExp, float currentNeedExp)
    {
        txtLevel.text = level.ToString();
        imgLevel.fillAmount = currentExp / currentNeedExp;
    }
    public void ShowCurrCar()
    {
        ShowCar(CarManager.Instance.currentCar.id, CarManager.Instance.currentCar);
        CarManager.Instance.currentColor = CarManager.Instance.currentCar.Color;
    }
    /// <summary>
    /// C# evaluates arguments left to right, so currentCar is read after GetNextCar has run. The
    /// stats shown therefore follow any change GetNextCar makes to it; ShowPreCar works the same
    /// way.
    /// </summary>
    private void ShowNextCar()
    {
        ShowCar(CarManager.Instance.GetNextCar().id, CarManager.Instance.currentCar);
        CarManager.Instance.currentColor = CarManager.Instance.currentCar.Color;
    }
    
    private void ShowPreCar()
    {
        ShowCar(CarManager.Instance.GetPreCar().id, CarManager.Instance.currentCar);
        CarManager.Instance.currentColor = CarManager.Instance.currentCar.Color;
    }

    /// <summary>
    /// Builds the model from the GameContext prefab at index id, while the texts come from carInfo,
    /// so both must describe the same car.
    /// </summary>
    private void ShowCar(int id, Car carInfo)
    {
        // Removing the old instance first keeps a single car under CarPos.
        DestroyCar();
        CurrCarObj = Instantiate(GameContext.gameContext.prefabs[id].gameObject);
        // The prefab carries an AudioListener, which is disabled so the showroom copy does not add
        // another listener to the scene.
        CurrCarObj.GetComponent<AudioListener>().enabled = false;
        // SetParent with false keeps the local values. These are then reset so the model sits on
        // the anchor at unit scale, whatever the prefab's own transform.
        CurrCarObj.transform.SetParent(CarPos, false);
        CurrCarObj.transform.localScale = Vector3.one;
        CurrCarObj.transform.localPosition = Vector3.zero;
        
        // Cached here for ShowCarColor just below and for the swatch previews.
        playShare = CurrCarObj.GetComponent<PlayShare>();
        ShowCarColor();
        UpdateInfo(carInfo);

    }
    /// <summary>
    /// Puts the saved color back on the model and in currentColor, discarding any preview.
    /// </summary>
    public void ShowCarColor()
    {
        playShare.SetBodyMaterialColor(CarManager.Instance.currentCar.Color);
        CarManager.Instance.currentColor = CarManager.Instance.currentCar.Color;
    }
    public void UpdateCoin()
    {
        txtPlayerCoin.text = PlayerManager.Instance.player.Coins.ToString();
    }
    /// <summary>
    /// Write-only. True shows the lock overlay and hides btnNext, so a locked car cannot be taken
    /// to map selection.
    /// </summary>
    public bool Lock
    {
        set
        {
            objLock.SetActive(value);
            btnNext.gameObject.SetActive(!value);
        }
    }

    /// <summary>
    /// Each level label shows the next level, so SpeedLevel 0 reads LV1, alongside the next value
    /// and its price.
    /// </summary>
    private void UpdateInfo(Car car)
    {
        txtCarCoin.text = car.price.ToString();
        txtSpeed.text = car.CurrentMaxSpeed.ToString();
        txtFuel.text = car.CurrentFuel.ToString();
        txtBrake.text = car.CurrentBrake.ToString();
        txtAcc.text = car.CurrentAcc.ToString();

        txtSpeed2.text = car.CurrentMaxSpeed.ToString();
        txtFuel2.text = car.CurrentFuel.ToString();
        txtBrake2.text = car.CurrentBrake.ToString();
        txtAcc2.text = car.CurrentAcc.ToString();

        // When a stat is maxed, its button is hidden; otherwise it is shown again for this car.
        if (car.SpeedMax)
        {
            btnUpSpeed.gameObject.SetActive(false);
            txtSpeedLevel.text = "MAX";
        }
        else
        {
            btnUpSpeed.gameObject.SetActive(true);
            txtSpeedLevel.text = "LV" + (car.SpeedLevel+1);
            txtNextSpeed.text = car.NextMaxSpeed.ToString();
            txtSpeedUpCoins.text = car.NextSpeedPrice.ToString();
        }
        if (car.BrakeMax)
        {
            txtBrakeLevel.text = "MAX";
            btnUpBrake.gameObject.SetActive(false);
            
        }
        else
        {
            btnUpBrake.gameObject.SetActive(true);
            txtBrakeLevel.text = "LV" + (car.BrakeLevel + 1);
            txtNextBrake.text = car.NextBrake.ToString();
            txtBrakeUpCoins.text = car.NextBrakePrice.ToString();
        }

        if (car.FuelMax)
        {
            txtFuelLevel.text = "MAX";
            btnUpFuel.gameObject.SetActive(false);
        }
        else
        {
            btnUpFuel.gameObject.SetActive(true);
            txtFuelLevel.text = "LV" + (car.FuelLevel+1);
            txtNextFuel.text = car.NextFuel.ToString();
            txtFuelUpCoins.text = car.NextFuelPrice.ToString();
        }


        if (car.AccMax)
        {
            txtAccLevel.text = "MAX";
            btnUpAcc.gameObject.SetActive(false);
        }
        else
        {
            btnUpAcc.gameObject.SetActive(true);
            txtAccLevel.text = "LV" + (car.AccLevel+1);
            txtNextAcc.text = car.NextAcc.ToString();
            txtAccUpCoins.text = car.NextAccCoins.ToString();
        }

        // Bars divide by fixed caps, and Unity clamps fillAmount to 0..1. A max speed of 150 fills
        // imgSpeed to 0.5 (150/300) and imgSpeed2 to 0.6 (150/250).
        imgSpeed.fillAmount = car.CurrentMaxSpeed / 300f;
        imgBrake.fillAmount = car.CurrentBrake / 50f;
        imgFuel.fillAmount = car.CurrentFuel / 20f;
        imgAcc.fillAmount = car.CurrentAcc / 20f;

        imgSpeed2.fillAmount = car.CurrentMaxSpeed / 250f;
        imgBrake2.fillAmount = car.CurrentBrake / 50f;
        imgFuel2.fillAmount = car.CurrentFuel / 20f;
        imgAcc2.fillAmount = car.CurrentAcc / 20f;

        // Every refresh closes both sub-panels and shows the bottom bar. That includes the refresh
        // after an upgrade, which therefore also closes the upgrade container.
        imgUpContainer.gameObject.SetActive(false);
        imgColor.gameObject.SetActive(false);
        imgbottomUnLocked.gameObject.SetActive(true);
        Lock = car.Locked;
    }

    /// <summary>
    /// A locked or maxed car only gets the click sound. Only a Coin price is handled; None and any
    /// other CoinDiamond value do nothing, with no sound. On success the level goes up, then
    /// UpdateInfo recomputes the labels, max state and next price from it.
    /// </summary>
    private void OnBtnUpSpeedClick()
    {

        if (CarManager.Instance.currentCar.Locked)
        {
            SoundManager.Instance.PlayAudio("click");
            return;
            
        }
        if (CarManager.Instance.currentCar.SpeedMax)
        {
            SoundManager.Instance.PlayAudio("click");
            return;
        }

        CoinDiamond priceType = CarManager.Instance.currentCar.NextSpeedCoinOrDiamond;
        switch (priceType)
        {
            case CoinDiamond.None:
                break;
            case CoinDiamond.Coin:
                if (PlayerManager.Instance.GetCoins(CarManager.Instance.currentCar.NextSpeedPrice))
                {
                    CarManager.Instance.currentCar.SpeedLevel++;
                    UpdateInfo(CarManager.Instance.currentCar);
                    UpdateCoin();
                    imgSpeedUpSucc.Show();
                    SoundManager.Instance.PlayAudio("CarUp");
                }
                else
                {
                    SoundManager.Instance.PlayAudio("click");
                    TipViewPresenter.Instance.UpdateTipMessage("NOT Enough Coins");
                }
                
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Same flow as the speed upgrade, using the brake level, price and success animation.
    /// </summary>
    private void OnBtnUpBrakeClick()
    {
        if (CarManager.Instance.currentCar.Locked)
        {
            SoundManager.Instance.PlayAudio("click");
            return;
            
        }
        if (CarManager.Instance.currentCar.BrakeMax)
        {
            SoundManager.Instance.PlayAudio("click");
            return;
        }
        CoinDiamond priceType = CarManager.Instance.currentCar.NextBrakeCoinsOrDiamond;
        switch (priceType)
        {
            case CoinDiamond.None:
                break;
            case CoinDiamond.Coin:
                if (PlayerManager.Instance.GetCoins(CarManager.Instance.currentCar.NextBrakePrice))
                {
                    CarManager.Instance.currentCar.BrakeLevel++;
                    UpdateInfo(CarManager.Instance.currentCar);
                    UpdateCoin();
                    imgBrakeUpSucc.Show();
                    SoundManager.Instance.PlayAudio("CarUp");
                }
                else
                {
                    SoundManager.Instance.PlayAudio("click");
                    TipViewPresenter.Instance.UpdateTipMessage("NOT Enough Coins");
                }

                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Same flow for fuel; its success animation is imgFullUpSucc.
    /// </summary>
    private void OnBtnUpFuelClick()
    {
        if (CarManager.Instance.currentCar.Locked)
        {
            SoundManager.Instance.PlayAudio("click");
            return;
            
        }
        if (CarManager.Instance.currentCar.FuelMax)
        {
            SoundManager.Instance.PlayAudio("click");
            return;
        }

        CoinDiamond priceType = CarManager.Instance.currentCar.NextFuelCoinsOrDiamond;
        switch (priceType)
        {
            case CoinDiamond.None:
                break;
            case CoinDiamond.Coin:
                if (PlayerManager.Instance.GetCoins(CarManager.Instance.currentCar.NextFuelPrice))
                {
                    CarManager.Instance.currentCar.FuelLevel++;
                    UpdateInfo(CarManager.Instance.currentCar);
                    UpdateCoin();
                    imgFullUpSucc.Show();
                    SoundManager.Instance.PlayAudio("CarUp");
                }
                else
                {
                    SoundManager.Instance.PlayAudio("click");
                    TipViewPresenter.Instance.UpdateTipMessage("NOT Enough Coins");
                }

                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Same flow for acceleration, priced by NextAccCoins.
    /// </summary>
    private void OnBtnUpAccClick()
    {
        if (CarManager.Instance.currentCar.Locked)
        {
            SoundManager.Instance.PlayAudio("click");
            return;
            
        }
        if (CarManager.Instance.currentCar.AccMax)
        {
            SoundManager.Instance.PlayAudio("click");
            return;
        }
        CoinDiamond priceType = CarManager.Instance.currentCar.NextAccCoinsOrDiamond;
        switch (priceType)
        {
            case CoinDiamond.None:
                break;
            case CoinDiamond.Coin:
                if (PlayerManager.Instance.GetCoins(CarManager.Instance.currentCar.NextAccCoins))
                {
                    CarManager.Instance.currentCar.AccLevel++;
                    UpdateInfo(CarManager.Instance.currentCar);
                    UpdateCoin();
                    imgAccUpSucc.Show();
                    SoundManager.Instance.PlayAudio("CarUp");
                }
                else
                {
                    SoundManager.Instance.PlayAudio("click");
                    TipViewPresenter.Instance.UpdateTipMessage("NOT Enough Coins");
                }

                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Toggles on imgColor's own active flag. Closing also hides the apply button and restores the
    /// bottom bar. Opening hides the bottom bar and leaves the apply button as it is; a swatch
    /// click is what shows it.
    /// </summary>
    private void ShowOrHideColor()
    {
        if (imgColor.gameObject.activeSelf)
        {
            btnApplyColor.gameObject.SetActive(false);
            imgColor.gameObject.SetActive(false);
            imgbottomUnLocked.gameObject.SetActive(true);
        }
        else
        {
            imgColor.gameObject.SetActive(true);
            imgbottomUnLocked.gameObject.SetActive(false);
        }
    }
}
