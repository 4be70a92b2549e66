/*
 * Runs the game's screens. It loads the saved best score and rotation count, switches between the
 * menu, play, game-over, shop and rotation panels, and keeps the labels in step with
 * StaticUserData. A click handler starts a fade to black, and Update animates the fader.
 * FadeFinishEvent may show an interstitial, then AdCallback picks Play, RetryBtn or BackToMenu,
 * each of which ends with FaderShow. Rotation purchases map to store product ids through
 * listPaymentsId.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Core : MonoBehaviour {
    public Text score_label;
    public Text best_score_label;
    public Text rotate_score_label;
    public Image InfinitySign;
    public Text gm_score_label;
    public Text gm_best_score_label;
    public Text menu_best_score_label;
    public Image plus;
    public GameObject GameOver_panel;
    public GameObject Play_panel;
    public GameObject Menu_panel;
    public GameObject Shop_panel;
    public GameObject Rotate_panel;
    public Menu_Panel mc_Menu_panel;
    public Image sp_fader;
    /// <summary>
    /// isFaderActive says a fade is running, and isFade gives its direction: true toward opaque
    /// black, false toward clear.
    /// </summary>
    private bool isFaderActive;
    private bool isFade;
    /// <summary>
    /// Set when the player is told rotations ran out, cleared when a new game starts. The shop
    /// and GameOver check it before toggling Rotate_panel.
    /// </summary>
    private bool isMissingRotate = false;

    public List<BuyData> listPaymentsId = new List<BuyData>();

    /// <summary>
    /// RetryBtn_Click sets this before the fade so that AdCallback runs RetryBtn instead of
    /// BackToMenu; AdCallback clears it.
    /// </summary>
    private bool isRetry = false;
    private static Core instance;
    
    /// <summary>
    /// Armed when a fade to black finishes. AdCallback clears it, so whether it is called directly,
    /// through the delayed Invoke or otherwise, only the first call acts.
    /// </summary>
    private bool isAdsActive;

    public static Core GetInstance() {
        return instance;
    }

    void Awake() {
        // Published in Awake so other objects can use GetInstance from their Start, before this
        // object's Start reads saved data.
        instance = this;
        YManager.Create();
    }

    void Start() {
        StaticUserData.best_score = SaveManager.GetInstance().SM_getBestScore();
        StaticUserData.rotation = SaveManager.GetInstance().SM_getRotations();
        UpdateMenuScoreGUI();
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape quits only from the menu and does nothing here on other screens.
            if (Menu_panel.gameObject.activeSelf)
            { 
                Application.Quit();
            }
        }
        if (isFaderActive)
        {
            int index = -1;
            if (isFade)
                index = 1;

            // Alpha moves 3 units per second, so a full fade takes about a third of a second,
            // roughly 20 frames at 60 fps.
            sp_fader.color = new Color(0,0,0, sp_fader.color.a + Time.deltaTime * index * 3f);

            if (isFade)
            {
                if (sp_fader.color.a >= 1)
                {
                    // The flag is cleared before the event so the event fires once, and the >=
                    // test still ends the fade after an overshoot past 1.
                    isFaderActive = false;
                    FadeFinishEvent(isFade);
                }
            }
            else
            {
                if (sp_fader.color.a <= 0)
                {
                    isFaderActive = false;
                    FadeFinishEvent(isFade);
                }
            }
        }
    }

    public void SocialShare() {
        string subject = "My best score";
        string message = "My record score in 'Block Puzzle Fauna' " + StaticUserData.best_score;

        // Russian, Belarusian and Ukrainian system languages get Russian text; every other
        // language keeps the English text.
        if (Application.systemLanguage == SystemLanguage.Russian || Application.systemLanguage == SystemLanguage.Belarusian || Application.systemLanguage == SystemLanguage.Ukrainian) {
            subject = "Мой рекорд";
            message = "Мой рекорд в 'Block Puzzle Fauna' " + StaticUserData.best_score;
        }
    }
    
    public void Rating_btn()
    {
    }
    
    public void Like_btn()
    {
        SoundController.instance.PlaySingle(SoundController.SingleType.MENU_CLICK);

        Application.OpenURL("market://details?id=com.PeldaBex.BlockPuzzleStone");
    }

    public void MoreGame_btn()
    {
        SoundController.instance.PlaySingle(SoundController.SingleType.MENU_CLICK);

        Application.OpenURL("market://search?q=pub:Sample Studio Team");
    }

    public void RemoveAd_btn()
    {
        SoundController.instance.PlaySingle(SoundController.SingleType.MENU_CLICK);
        CompleteProject.Purchaser.BuyProductID("remove_ad");
    }
    public void Bunner_btn(int _param)
    {
        SoundController.instance.PlaySingle(SoundController.SingleType.MENU_CLICK);
        // Values 1 to 3 each open a different store page; any other value only plays the click
        // sound.
        if (_param == 1)
        {
            Application.OpenURL("market://details?id=com.PeldaBex.GlowBlockPuzzle");
        } else if (_param == 2)
        {
            Application.OpenURL("market://details?id=com.PeldaBex.EgyptBlockPuzzle");
        } else if (_param == 3)
        {
            Application.OpenURL("market://details?id=com.PeldaBex.MagicBlockPuzzle");
        }
    }

    /// <summary>
    /// Fades the black overlay out to clear. FaderHide does the reverse and covers the screen.
    /// </summary>
    public void FaderShow()
    {
        isFaderActive = true;
        isFade = false;
    }
    public void FaderHide()
    {
        isFaderActive = true;
        isFade = true;
    }
    private void FadeFinishEvent(bool _status)
    {
        // Only the end of a fade to black triggers the ad step and the screen switch; the end of a
        // fade to clear does nothing.
        if (_status)
        {
            isAdsActive = true;
            // No interstitial is shown when leaving the menu or when none is ready. Otherwise the
            // ad call is followed by AdCallback 3 s later through Invoke.
            if (!Menu_panel.gameObject.activeSelf && NotifierInterstitial.IsInterstitionalReady())
            {
                IntersistentShowAtWait();
                Invoke("AdCallback", 3f);
            }
            else
            {
                AdCallback();
            }
        }
    }
    public void AdCallback()
    {
        if (isAdsActive == false)
            return;
        isAdsActive = false;
        // The active panel decides the destination: the menu leads into play, and play leads to a
        // retry or back to the menu. If neither panel is active, no switch and no FaderShow
        // happen.
        if (Menu_panel.gameObject.activeSelf)
        {
            Play();
        }
        else if(Play_panel.gameObject.activeSelf)
        {
            if (isRetry)
            {
                isRetry = false;
                RetryBtn();
            }
            else
            {
                BackToMenu();
            }
        }
    }

    public void RetryBtn_Click()
    {
        isRetry = true;
        FaderHide();
    }

    public void RetryBtn() {
        isMissingRotate = false;
        GoogleAdMobManager.GetInstance().BannerShow();
        StaticUserData.score = 0;
        // A restart sets three pending figure candidates, clears the board and all three figure
        // slots, and resets the map colour to green.
        Generator.GetInstance().count_figure_candidate = 3;
        Generator.GetInstance().ClearMap();
        Generator.GetInstance().figure_group_left.ClearFigure();
        Generator.GetInstance().figure_group_bottom.ClearFigure();
        Generator.GetInstance().figure_group_right.ClearFigure();
        Generator.GetInstance().currentColorMap = Enums.ColorNode.GREEN;
        GameOver_panel.SetActive(false);
        // The plus button shows only at exactly 0 rotations; -1, meaning unlimited, hides it like
        // any positive count.
        if (StaticUserData.rotation == 0) {
            plus.gameObject.SetActive(true);
        }
        else
        {
            plus.gameObject.SetActive(false);
        }
        UpdateGameScoreGUI();
        FaderShow();
    }

    public void GameOver() {
        SoundController.GetInstance().PlaySingle(SoundController.SingleType.GAMEOVER);
        GoogleAdMobManager.GetInstance().BannerHide();
        if (isMissingRotate)
            Rotate_panel.SetActive(false);
        SaveManager.GetInstance().SM_setMapReserv(true);
        SaveManager.GetInstance().SM_setFigureReserv(true);
        GameOver_panel.gameObject.SetActive(true);
        Generator.GetInstance().currentColorMap = Enums.ColorNode.GREEN;
        UpdatePanelScoreGUI();
    }

    public void IntersistentShowAtWait()
    {
        GoogleAdMobManager.GetInstance().ShowInterstitialAd();
    }

    public void BackToMenuClick() {
        FaderHide();
    }

    public void BackToMenu()
    {
        GoogleAdMobManager.GetInstance().BannerHide();
        Generator.GetInstance().ClearMap();
        Generator.GetInstance().ClearAllFigure();
        Play_panel.gameObject.SetActive(false);
        Menu_panel.gameObject.SetActive(true);
        Generator.GetInstance().currentColorMap = Enums.ColorNode.GREEN;
        UpdateMenuScoreGUI();
        SaveManager.GetInstance().SM_setMapReserv(true);
        SaveManager.GetInstance().SM_setFigureReserv(true);
        FaderShow();
    }

    public void PlayClick() {
        FaderHide();
    }

    public void Play() {
        isMissingRotate = false;
        GoogleAdMobManager.GetInstance().BannerShow();
        Menu_panel.gameObject.SetActive(false);
        Play_panel.gameObject.SetActive(true);
        Generator.GetInstance().currentColorMap = Enums.ColorNode.GREEN;
        // Score is zeroed before the restore check, so a fresh game starts at 0 and a restored
        // game takes the saved score.
        StaticUserData.score = 0;
        if (StaticUserData.rotation == 0)
        {
            plus.gameObject.SetActive(true);
        }
        else
        {
            plus.gameObject.SetActive(false);
        }
        UpdateRotationGUI();
        string json_Map = SaveManager.GetInstance().SM_getMapReserv();
        string json_Figure = SaveManager.GetInstance().SM_getFigureReserv();

        // A stored map string of "0" means no saved board, so new figures are generated. Any other
        // value is treated as JSON and restores the board, the figures and the score.
        if (json_Map == "0")
        {
            Generator.GetInstance().GenerateFigureInGame();
        }
        else
        {
            StaticUserData.score = SaveManager.GetInstance().SM_getReservScore();
            Generator.GetInstance().GenerateReservMap(json_Map);
            Generator.GetInstance().GenerateReservFigure(json_Figure);
        }
        UpdateGameScoreGUI();
        FaderShow();
    }
    
    public void ShopOpen()
    {
        // While the out-of-rotations prompt is up, opening the shop hides it and ShopClose shows
        // it again unless rotations were gained meanwhile.
        if (isMissingRotate)
            Rotate_panel.SetActive(false);
        Shop_panel.gameObject.SetActive(true);
    }
    public void ShopClose()
    {
        SoundController.GetInstance().PlaySingle(SoundController.SingleType.MENU_CLICK);
        if (isMissingRotate && StaticUserData.rotation == 0)
            Rotate_panel.gameObject.SetActive(true);
        Shop_panel.SetActive(false);
    }
    public void ShopBuy(int _buyRotation)
    {
        // An empty id, meaning no list entry grants this count, skips the purchase. If counts are
        // duplicated, the first entry is bought.
        string _p_id = Payments_getIdByRotations(_buyRotation);
        if(string.IsNullOrEmpty(_p_id) == false)
        {
            CompleteProject.Purchaser.BuyProductID(_p_id);
        }
    }
    public void ShopBuySuccess(string _p_id)
    {
        // A positive count is added and saved, so 5 held plus a 20 pack gives 25. A count of -1
        // switches to unlimited, and 0 from an unknown id changes nothing.
        int _addRotation = Payments_getRotationsById(_p_id);
        if (_addRotation > 0)
        {
            StaticUserData.rotation += _addRotation;
            plus.gameObject.SetActive(false);
            SaveManager.GetInstance().SM_setRotations(StaticUserData.rotation);
            UpdateRotationGUI();
        }
        else if (_addRotation == -1)
        {
            StaticUserData.rotation = -1;
            plus.gameObject.SetActive(false);
            SaveManager.GetInstance().SM_setRotations(StaticUserData.rotation);
            UpdateRotationGUI();
        }
    }
    public void MissingRotations()
    {
        isMissingRotate = true;
        SaveManager.GetInstance().SM_setMapReserv(true);
        SaveManager.GetInstance().SM_setFigureReserv(true);
        Rotate_panel.gameObject.SetActive(true);
    }

    //GUI
    public void UpdateGameScoreGUI()
    {
        // The labels and the saved best show values from before this call's best-score update, so
        // a new record appears one call later.
        score_label.text = "" + StaticUserData.score;
        best_score_label.text = "" + StaticUserData.best_score;
        SaveManager.GetInstance().SM_setBestScore(StaticUserData.best_score);

        if(StaticUserData.score != 0)
        {
            Instantiate(Generator.GetInstance().score_effect);
            // For example, best 100 and score 120 show 120 and 100, spawn two effects and set best
            // to 120. Because equality counts, each later nonzero update at that score also spawns
            // the second effect.
            if (StaticUserData.best_score <= StaticUserData.score)
            {
                Instantiate(Generator.GetInstance().score_effect, new Vector3(1.37f, 3.2f, 0f), Generator.GetInstance().score_effect.transform.rotation);
            }
            if (StaticUserData.score >= StaticUserData.best_score)
            {
                StaticUserData.best_score = StaticUserData.score;
            }
        }
    }
    public void UpdatePanelScoreGUI()
    {
        gm_score_label.text = "" + StaticUserData.score;
        gm_best_score_label.text = "" + StaticUserData.best_score;
        SaveManager.GetInstance().SM_setBestScore(StaticUserData.best_score);
    }
    public void UpdateMenuScoreGUI()
    {
        menu_best_score_label.text = "" + StaticUserData.best_score;
    }
    public void UpdateRotationGUI()
    {
        // A value of -1 hides the number and shows the infinity sign; any other value is written
        // as text. The count is saved on every call.
        if(StaticUserData.rotation != -1)
        {
            rotate_score_label.text = "" + StaticUserData.rotation;
        }
        else
        {
            InfinitySign.gameObject.SetActive(true);
            rotate_score_label.gameObject.SetActive(false);
        }
        SaveManager.GetInstance().SM_setRotations(StaticUserData.rotation);
    }


    //Payments
    public int Payments_getRotationsById(string _p_id)
    {
        // The first matching id wins. An unknown id returns 0, which ShopBuySuccess ignores.
        foreach (BuyData it in listPaymentsId)
        {
            if(it.id_Payment == _p_id)
                return it.bayRotation;
        }

        return 0;
    }
    public string Payments_getIdByRotations(int rotations)
    {
        // A reverse lookup, again taking the first match. It returns an empty string when no entry
        // grants that many rotations.
        foreach (BuyData it in listPaymentsId)
        {
            if (it.bayRotation == rotations)
                return it.id_Payment;
        }

        return string.Empty;
    }
}
