/*
 * Builds the shop's bike and theme entries from the inspector arrays, splits them into locked and
 * unlocked lists from purchase records held in Utils, and sells a locked entry for 250 coins.
 * InitItemList must run before UpdateItemList, because the split is built from the views it
 * creates; Start runs them in that order, and GameController.SetShop calls UpdateItemList again
 * each time the shop opens. Selecting an entry stores it through Utils and either swaps the player
 * and menu bike sprites or dispatches a Theme event, then refreshes every view. Buy buttons and
 * the shop-button light track whether anything is still locked.
 */
using Bravivio;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShopManager : MonoBehaviour
{

    /// <summary>
    /// Set in Awake; GameController.SetShop calls UpdateItemList through it.
    /// </summary>
    public static ShopManager Instance;

    public GameObject BikePrefab;
    public GameObject ThemePrefab;
    public GameObject BikeScroll;
    public GameObject ThemeScroll;
    public GameObject BikeItemContent;
    public GameObject ThemeItemContent;
    public GameObject ConfirmPanel;

    public GameObject BuyBikeBtn;
    public GameObject BuyThemeBtn;

    public Text CoinText;
    //Player reference
    [Header("Player Sprite")]


    public Transform Player;

    public Transform MenuBikeImg;

    /// <summary>
    /// Each entry pairs a body sprite with the wheel sprite used for both wheels, and its position
    /// is the bike's index everywhere else.
    /// </summary>
    public BikeStruct[] BikesSprite;

    //Themes 
    public Color[] ThemesColor;

    //Systems
    public PlayerPrefsManager PP;

    public enum ItemType
    {
        Bike,
        Theme,
    }


    //Bikes Locked/Unlocked arrays
    private List<BikeItemView> mBikeItemViews = null;
    private List<ThemeItemView> mThemeItemViews = null;

    /// <summary>
    /// Rebuilt from scratch in UpdateItemList and edited in place by RandomBuy; their counts drive
    /// the buy buttons and the shop light.
    /// </summary>
    private List<BikeItemView> mLockBikes = null;
    private List<BikeItemView> mUnlockBikes = null;

    private List<ThemeItemView> mLockThemes = null;
    private List<ThemeItemView> mUnlockThemes = null;

    private int CurrBikeIndex;
    private int CurrThemeIndex;

    /// <summary>
    /// Local copy of the gem count, reloaded from PlayerPrefsManager in Start and in each
    /// UpdateItemList.
    /// </summary>
    private int Coin;

    /// <summary>
    /// Index of the bike that RandomBuy unlocks; ThemeIndex plays the same role for themes.
    /// </summary>
    public int BikeIndex;
    public int ThemeIndex;

    [System.Serializable]
    public struct BikeStruct
    {
        public Sprite BikeBody;
        public Sprite BikeWheel;
    }
    /// <summary>
    /// The lists are created here because OnEnable runs after Awake but before Start, and its
    /// selection calls walk the view lists, which are still empty at that point.
    /// </summary>
    private void Awake()
    {
        Instance = this;

        mBikeItemViews = new List<BikeItemView>();
        mThemeItemViews = new List<ThemeItemView>();
        mLockBikes = new List<BikeItemView>();
        mUnlockBikes = new List<BikeItemView>();
        mLockThemes = new List<ThemeItemView>();
        mUnlockThemes = new List<ThemeItemView>();
    }

    // Start is called before the first frame update
    void Start()
    {
        ConfirmPanel.SetActive(false);

        Coin = PP.LoadGems();

        CoinText.text = string.Empty + Coin;

        InitItemList();
        UpdateItemList();
    }

    private void OnEnable()
    {
        // Each enable selects bike 0 and theme 0.
        SetSelectItem(0);
        SetSelectTheme(0);
    }

    void InitItemList()
    {
        // Each view's Index is its loop position, so a view's Index equals its place in
        // mBikeItemViews or mThemeItemViews; RandomBuy relies on that when it indexes the lists by
        // Index.
        for (int i = 0; i < BikesSprite.Length; i++)
        {
            var GO = Instantiate(BikePrefab, BikeItemContent.transform);
            GO.name = "Bike" + i;
            GO.GetComponent<BikeItemView>().Index = i;
            GO.GetComponent<BikeItemView>().SetSprite(BikesSprite[i].BikeBody, BikesSprite[i].BikeWheel);
            // Every item gets the same price of 250, matching the check in RandomBuy.
            GO.GetComponent<BikeItemView>().CoinValue = 250;

            mBikeItemViews.Add(GO.GetComponent<BikeItemView>());
            BikeScroll.GetComponent<ScrollManager>().BikeTrans.Add(GO.transform);
        }

        for (int i = 0; i < ThemesColor.Length; i++)
        {
            var GO = Instantiate(ThemePrefab, ThemeItemContent.transform);
            GO.name = "Theme" + i;
            GO.GetComponent<ThemeItemView>().Index = i;
            GO.GetComponent<ThemeItemView>().SetColor(ThemesColor[i]);
            GO.GetComponent<ThemeItemView>().CoinValue = 250;

            mThemeItemViews.Add(GO.GetComponent<ThemeItemView>());
            ThemeScroll.GetComponent<ScrollManager>().BikeTrans.Add(GO.transform);
        }
    }

    public void UpdateItemList()
    {

        // Opening the shop resets the current bike and theme to index 0.
        SetSelectItem(0);
        SetSelectTheme(0);

        Coin = PP.LoadGems();

        CoinText.text = string.Empty + Coin;

        // Cleared first so repeated calls rebuild the split instead of appending duplicates.
        mLockBikes.Clear();
        mUnlockBikes.Clear();

        mLockThemes.Clear();
        mUnlockThemes.Clear();

        //trim lock / unlocked Bikes 
        for (int i = 0; i < mBikeItemViews.Count; i++)
        {
            bool isBuy = Utils.IsBuyedItem(mBikeItemViews[i].Index);

            if (!isBuy)
            {
                mLockBikes.Add(mBikeItemViews[i]);
            }
            else
            {
                mUnlockBikes.Add(mBikeItemViews[i]);
            }
        }

        for (int i = 0; i < mThemeItemViews.Count; i++)
        {
            bool isBuy = Utils.IsBuyTheme(mThemeItemViews[i].Index);

            if (!isBuy)
            {
                mLockThemes.Add(mThemeItemViews[i]);
            }
            else
            {
                mUnlockThemes.Add(mThemeItemViews[i]);
            }
        }

        if (mLockBikes.Count > 0)
        {
            BuyBikeBtn.SetActive(true);
        }
        else
        {
            BuyBikeBtn.SetActive(false);
        }


        if (mLockThemes.Count > 0)
        {
            BuyThemeBtn.SetActive(true);
        }
        else
        {
            BuyThemeBtn.SetActive(false);
        }

        // The shop button's light stays on while any bike or theme is still locked.
        if (mLockBikes.Count > 0 || mLockThemes.Count > 0)
        {
            GameController.Instance.SetShopLight(true);
        }
        else
        {

            GameController.Instance.SetShopLight(false);
        }
    }


    /// <summary>
    /// _index must fall within BikesSprite, and Player and MenuBikeImg each need children named
    /// F_Wheel and R_Wheel.
    /// </summary>
    public void SetSelectItem(int _index)
    {
        Utils.SetSelectedItemIndex(_index);//保存最近选中的index，主要为了滑动定位刷新
        Utils.SetCurrItem(_index);//保存现在使用的index

        Player.GetComponent<SpriteRenderer>().sprite = BikesSprite[_index].BikeBody;
        Player.Find("F_Wheel").GetComponent<SpriteRenderer>().sprite = BikesSprite[_index].BikeWheel;		//Changes the sprites for the player and UI
        Player.Find("R_Wheel").GetComponent<SpriteRenderer>().sprite = BikesSprite[_index].BikeWheel;

        MenuBikeImg.GetComponent<Image>().sprite = BikesSprite[_index].BikeBody;			//Changes the sprites for the player and UI
        MenuBikeImg.Find("F_Wheel").GetComponent<Image>().sprite = BikesSprite[_index].BikeWheel;
        MenuBikeImg.Find("R_Wheel").GetComponent<Image>().sprite = BikesSprite[_index].BikeWheel;

        // Refreshes every bike view so its marks follow the new current item.
        UpdateBikeState();
    }


    public void SetSelectTheme(int _index)
    {
        Utils.SetSelectedThemeIndex(_index);//保存最近选中的index，主要为了滑动定位刷新
        Utils.SetCurrTheme(_index);//保存现在使用的index

        // The theme itself is applied by whatever listens for the Theme event on EventManager.
        EventManager.Instance.DispatchEvent("Theme", _index);

        UpdateThemeState();
    }

    public void RandomBuy(int itemType)
    {


        // 0 maps to Bike and 1 to Theme; any other value matches no case and goes straight to the
        // save and refresh after the switch.
        ItemType _type = (ItemType)itemType;

        int Random_ID = 0;

        switch (_type)
        {
            case ItemType.Bike:
                #region Bike

                if (Coin < 250)
                {
                    // Break, not return, so the stats save and coin refresh below still run.
                    TextPrompt.Instance.ShowText(transform, "金币不足");
                    break;
                }

                if (mLockBikes.Count <= 0)
                {
                    return;
                }

                if (Utils.IsBuyedItem(BikeIndex) == true)
                {
                    return;
                }

                // Coins are spent and written to the GEMS key before the unlock is recorded; for
                // example 600 becomes 350.
                Coin -= 250;
                PlayerPrefs.SetInt("GEMS", Coin);


                Random_ID = Random.Range(0, mLockBikes.Count);

                // Because each view's Index equals its list position, CurrBikeIndex also picks the
                // same view out of mBikeItemViews.
                CurrBikeIndex = mBikeItemViews[BikeIndex].Index;
                mUnlockBikes.Add(mBikeItemViews[CurrBikeIndex]);
                mLockBikes.Remove(mBikeItemViews[CurrBikeIndex]);

                Utils.SetBuyedItem(CurrBikeIndex);

                UpdateBikeState();
                ShowConfirmPopup(BikesSprite[CurrBikeIndex].BikeBody);

                //select the unlocked Bike
                SetSelectItem(CurrBikeIndex);

                // Counts purchases for StatsManager; SaveStats after the switch persists the
                // count.
                StatsManager.unlockedBikes++;

                if (mLockBikes.Count <= 0)
                {
                    BuyBikeBtn.SetActive(false);
                }
                else
                {
                    BuyBikeBtn.SetActive(true);
                }






                break;
            #endregion
            case ItemType.Theme:
                #region Theme
                if (Coin < 250)
                {
                    TextPrompt.Instance.ShowText(transform, "金币不足");
                    break;
                }

                if (mLockThemes.Count <= 0)
                {
                    return;
                }

                if (Utils.IsBuyTheme(ThemeIndex) == true)
                {
                    return;
                }

                Coin -= 250;
                PlayerPrefs.SetInt("GEMS", Coin);

                Random_ID = Random.Range(0, mLockThemes.Count);

                // Same lookup as for bikes, driven by ThemeIndex.
                CurrThemeIndex = mThemeItemViews[ThemeIndex].Index;

                mUnlockThemes.Add(mThemeItemViews[CurrThemeIndex]);
                mLockThemes.Remove(mThemeItemViews[CurrThemeIndex]);

                Utils.SetBuyedTheme(CurrThemeIndex);

                UpdateThemeState();
                // Theme items show a tinted ItemImg, so the popup takes both its sprite and its
                // color.
                ShowConfirmPopup(mThemeItemViews[CurrThemeIndex].ItemImg.sprite, mThemeItemViews[CurrThemeIndex].ItemImg.color);

                //select the unlocked Theme
                SetSelectTheme(CurrThemeIndex);

                StatsManager.unlockedThemes++;

                if (mLockThemes.Count <= 0)
                {
                    BuyThemeBtn.SetActive(false);
                }
                else
                {
                    BuyThemeBtn.SetActive(true);
                }






                break;

                #endregion
        }

        // Runs on every path that reaches here, including the one that lacks coins.
        GameController.Instance.SM.SaveStats();
        // Keeps the shared gem count in step, so GameController's later SaveGems calls write the
        // new total.
        GameController.GEMS = Coin;
        CoinText.text = string.Empty + Coin;
        if (mLockBikes.Count > 0 || mLockThemes.Count > 0)
        {
            GameController.Instance.SetShopLight(true);
        }
        else
        {

            GameController.Instance.SetShopLight(false);
        }
    }


    /// <summary>
    /// Leaves the panel open until HideConfirm; ConfirmPanel needs a child named Bike that carries
    /// an Image.
    /// </summary>
    private void ShowConfirmPopup(Sprite _sprite)
    {
        ConfirmPanel.SetActive(true);

        ConfirmPanel.transform.Find("Bike").GetComponent<Image>().sprite = _sprite;
        ConfirmPanel.transform.Find("Bike").GetComponent<Image>().color = Color.white;
    }


    /// <summary>
    /// Theme overload: it also sets the tint on the popup's "Bike" image. The bike overload sets it
    /// back to white.
    /// </summary>
    private void ShowConfirmPopup(Sprite _sprite, Color _color)
    {
        ConfirmPanel.SetActive(true);

        ConfirmPanel.transform.Find("Bike").GetComponent<Image>().sprite = _sprite;

        ConfirmPanel.transform.Find("Bike").GetComponent<Image>().color = _color;
    }

    public void UpdateBikeState()
    {
        foreach (BikeItemView itemView in mBikeItemViews)
        {
            itemView.UpdateStatus();
        }
    }

    /// <summary>
    /// Each ThemeItemView reads its bought and current state again from Utils, so this call follows
    /// any purchase or selection change.
    /// </summary>
    public void UpdateThemeState()
    {
        foreach (ThemeItemView itemView in mThemeItemViews)
        {
            itemView.UpdateStatus();
        }
    }

    public void HideConfirm()
    {
        ConfirmPanel.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
