/*
 * Shop screen with three views: a normal view with diamond and gift tabs, a special-offer view and
 * a nos view. Each Show method activates the panel, refreshes the currency texts and hides the map
 * view, the cars view and the car display. HidePanel reverses that and brings the cars view back.
 * Diamond and nos packs pass a product id to GameManager.OpenPay, while two shop slots and the
 * gift buttons spend tickets through PlayerManager. specialIndex remembers the selected special
 * offer so the buy button and UpdateShopInfo act on it.
 */
using System;

using UnityEngine;
using UnityEngine.UI;
public class ShopView : PanelBase<ShopView>
{

	public Button btnBack;
    public Button btnShopItem0, btnShopItem1, btnShopItem2, btnShopItem3, btnShopItem4,
        btnShopItem5, btnShopItem6, btnShopItem7, btnShopItem8, btnShopItem9, btnCloseShop;
    public Button btnBuy;
    public Button btnGift0, btnGift1, btnGift2,btnClose;
    public Button btnNos0, btnNos1, btnNos2,btnGetFreeNos;
    public Button btnSpecial0, btnSpecial1, btnSpecial2;
    public Button btnGetFree,btnShowGift,btnShowDiamond;

    public Image imgNos,imgNomal,imgShopGift,imgShopDiamond,imgSpecial;
    public Image imgSpecialItem, imgDes;
    public Image imgGift0, imgGift1,imgGift2;
    public Text txtPlayerTickets,txtPlayerCoins,txtPlayerNos,txtPlayerStars;
    public Text txtPrice;
    public Sprite nobuy, buy,showDiamondSelected,showDiamondNoselected,showGiftSelected,showGiftNoselected;
    public Sprite[] specials, specialDes;

    public GameObject CarPos;
    

    /// <summary>
    /// Selected special offer, 0 to 2. It indexes specials, specialDes and GameData.giftprices and
    /// picks the product in OnBtnBuyClick.
    /// </summary>
    private int specialIndex = 0;

    public override void Awake()
    {
        base.Awake();
        RegisterBtn(btnBack, HidePanel);
        RegisterBtn(btnCloseShop, HidePanel);
        // The number passed with each button is the case OnBtnShopItem switches on. Slots 0 and 4
        // trade tickets for coins; the other slots start a purchase.
        RegisterBtn(btnShopItem0, OnBtnShopItem, 0);
        RegisterBtn(btnShopItem1, OnBtnShopItem, 1);
        RegisterBtn(btnShopItem2, OnBtnShopItem, 2);
        RegisterBtn(btnShopItem3, OnBtnShopItem, 3);
        RegisterBtn(btnShopItem4, OnBtnShopItem, 4);
        RegisterBtn(btnShopItem5, OnBtnShopItem, 5);
        RegisterBtn(btnShopItem6, OnBtnShopItem, 6);
        RegisterBtn(btnShopItem7, OnBtnShopItem, 7);
        RegisterBtn(btnShopItem8, OnBtnShopItem, 8);
        RegisterBtn(btnShopItem9, OnBtnShopItem, 9);
        
        // Gift buttons 0 to 2 map to the three gift cases in OnBtnGiftClick and to the gift1 to
        // gift3 product ids.
        RegisterBtn(btnGift0, OnBtnGiftClick, 0);
        RegisterBtn(btnGift1, OnBtnGiftClick, 1);
        RegisterBtn(btnGift2, OnBtnGiftClick, 2);

        RegisterBtn(btnSpecial0, UpdateSpecialInfo, 0);
        RegisterBtn(btnSpecial1, UpdateSpecialInfo, 1);
        RegisterBtn(btnSpecial2, UpdateSpecialInfo, 2);

        RegisterBtn(btnNos0, OnBtnNosClick, 0);
        RegisterBtn(btnNos1, OnBtnNosClick, 1);
        RegisterBtn(btnNos2, OnBtnNosClick, 2);
        RegisterBtn(btnGetFreeNos, OnBtnGetFreeNosClick);
        RegisterBtn(btnBuy, OnBtnBuyClick);

        RegisterBtn(btnShowGift, ShowGift);
        RegisterBtn(btnShowDiamond, ShowDiamond);

        // btnBack, btnCloseShop and btnClose all share HidePanel.
        RegisterBtn(btnClose, HidePanel);

        RegisterBtn(btnGetFree, OnBtnGetFreeCoinsClick);
    }

    void OnBtnGetFreeCoinsClick()
    {
        // The reward kind is set on GameMgr before the ad is requested. GameMgr.gt holds only the
        // latest request, so this handler and the nos handler overwrite each other's value.
        GameMgr.gt = AdGetType.Coins;
        AdsManager.ShowRewardAds("AdGetType.Coins");
    }

    void OnBtnGetFreeNosClick()
    {
        GameMgr.gt = AdGetType.Nos;
        AdsManager.ShowRewardAds("AdGetType.Nos");
    }

    /// <summary>
    /// Maps a shop slot to its action; an index outside 0 to 9 does nothing.
    /// </summary>
    void OnBtnShopItem(int i)
    {
        switch (i)
        {
            case 0:
                // 5 tickets buy 2000 coins here; slot 4 below trades 10 tickets for 5000 coins.
                BuyCoinsWithDiamonds(5, 2000);
                break;
            case 1:
                // The product id string goes to GameManager.OpenPay unchanged.
                GameManager.OpenPay("100.diamonds", null, true);
                break;
            case 2:
                GameManager.OpenPay("210.diamonds", null, true);
                break;
            case 3:
                GameManager.OpenPay("340.diamonds", null, true);
                break;
            case 4:
                BuyCoinsWithDiamonds(10, 5000);
                break;
            case 5:
                GameManager.OpenPay("600.diamonds", null, true);
                break;
            case 6:
                GameManager.OpenPay("950.diamonds", null, true);
                break;
            case 7:
                GameManager.OpenPay("2000.diamonds", null, true);
                break;
            case 8:
                GameManager.OpenPay("3500.diamonds", null, true);
                break;
            case 9:
                GameManager.OpenPay("7500.diamonds", null, true);
                break;
        }
    }

    /// <summary>
    /// ShowGift and ShowDiamond are the two tabs of the normal view. Each also hides the nos view
    /// and swaps the tab button sprites, so only the active tab looks selected.
    /// </summary>
    void ShowGift()
    {
        imgShopGift.gameObject.SetActive(true);
        imgShopDiamond.gameObject.SetActive(false);
        imgNos.gameObject.SetActive(false);
        btnShowDiamond.image.sprite = showDiamondNoselected;
        btnShowGift.image.sprite = showGiftSelected;
    }

    void ShowDiamond()
    {
        imgShopGift.gameObject.SetActive(false);
        imgShopDiamond.gameObject.SetActive(true);
        imgNos.gameObject.SetActive(false);
        btnShowGift.image.sprite = showGiftNoselected;
        btnShowDiamond.image.sprite = showDiamondSelected;
    }

    /// <summary>
    /// Each case opens the payment for one nos pack; an index outside 0 to 2 does nothing.
    /// </summary>
    void OnBtnNosClick(int i)
    {
        switch (i)
        {
            case 0:
                GameManager.OpenPay("30.nos", null, true);
                break;
            case 1:
                GameManager.OpenPay("75.nos", null, true);
                break;
            case 2:
                GameManager.OpenPay("150.nos", null, true);
                break;
        }
    }

    /// <summary>
    /// Runs in two steps. First it tries to pay 99, 199 or 7500 tickets for gifts 0 to 2. On
    /// success it unlocks that gift's cars, selects the last car unlocked, sets the gift flag and
    /// refreshes the ticket and shop texts. On failure it shows a message and switches to the
    /// diamond tab. The second switch then opens the payment for the matching gift product whatever
    /// the first step did.
    /// </summary>
    void OnBtnGiftClick(int i)
    {
        switch (i)
        {
            case 0:
                if (PlayerManager.Instance.GetTickets(99))
                {

						// Car indices are fixed positions in CarManager.cars; gift 0 needs at
						// least 7 entries and gift 1 needs at least 13.
						CarManager.Instance.cars[4].Locked = false;
						CarManager.Instance.cars[6].Locked = false;
						CarManager.Instance.currentCar = CarManager.Instance.cars[6];
                    PlayerManager.Instance.Gift0 = true;
                    MessageWindow.Instance.ShowMessage("获得礼包");
                    CarsView.Instance.UpdateTickets();
                    ShopView.Instance.UpdateShopInfo();
                }
                else
                {
                    MessageWindow.Instance.ShowMessage("没有钻石");
                   ShowDiamond();
                }
                break;
            case 1:
                if (PlayerManager.Instance.GetTickets(199))
                {
						CarManager.Instance.cars[8].Locked = false;
						CarManager.Instance.cars[10].Locked = false;
						CarManager.Instance.cars[12].Locked = false;
						CarManager.Instance.currentCar = CarManager.Instance.cars[12];
                    PlayerManager.Instance.Gift1 = true;
                    MessageWindow.Instance.ShowMessage("获得礼包");
                    CarsView.Instance.UpdateTickets();
                    ShopView.Instance.UpdateShopInfo();
                }
                else
                {
                    MessageWindow.Instance.ShowMessage("没有钻石");
                   ShowDiamond();
                }
                break;
            case 2:
                if (PlayerManager.Instance.GetTickets(7500))
                {
                    // Gift 2 unlocks every car, selects the last one and sets all three gift
                    // flags, so every gift button becomes unbuyable on the next refresh.
                    for (int a = 0; a < CarManager.Instance.cars.Count; a++)
                    {
                        CarManager.Instance.cars[a].Locked = false;
                    }
                    CarManager.Instance.currentCar =CarManager.Instance.cars[CarManager.Instance.cars.Count-1];
                    PlayerManager.Instance.Gift0 = true;
                    PlayerManager.Instance.Gift1 = true;
                    PlayerManager.Instance.Gift2 = true;
                    MessageWindow.Instance.ShowMessage("获得所有车和礼包");
                    CarsView.Instance.UpdateTickets();
                    ShopView.Instance.UpdateShopInfo();
                }
                else
                {
                    MessageWindow.Instance.ShowMessage("没有钻石");
                  ShowDiamond();
                }
                break;
        }
        switch (i)
        {
            case 0:
                GameManager.OpenPay("gift1", null, false);
                break;
            case 1:
                GameManager.OpenPay("gift2", null, false);
                break;
            case 2:
                GameManager.OpenPay("gift3", null, false);
                break;
        }

    }

    /// <summary>
    /// Buys the selected special offer through the same gift product ids as OnBtnGiftClick, so
    /// special offer 0 opens gift1.
    /// </summary>
    void OnBtnBuyClick()
    {
        switch (specialIndex)
        {
            case 0:
                GameManager.OpenPay("gift1", null, false);
                break;
            case 1:
                GameManager.OpenPay("gift2", null, false);
                break;
            case 2:
                GameManager.OpenPay("gift3", null, false);
                break;
        }
    }
    
	/// <summary>
	/// Selects special offer i. It resets all three special buttons to white, tints the chosen one,
	/// disables buy when that gift is already owned, then swaps in its picture, description and
	/// price. The switch ignores other values, but the array reads need i to be within specials,
	/// specialDes and GameData.giftprices.
	/// </summary>
	void UpdateSpecialInfo(int i)
	{
	    specialIndex = i;
	    btnSpecial0.image.color = Color.white;
	    btnSpecial1.image.color = Color.white;
	    btnSpecial2.image.color = Color.white;
	    switch (specialIndex)
	    {
	        case 0:
	            btnBuy.interactable = !PlayerManager.Instance.Gift0;
	            btnSpecial0.image.color = new Color(0.31764707f, 0.31764707f, 0.31764707f, 0.7176471f);
	            break;
	        case 1:
	            btnBuy.interactable = !PlayerManager.Instance.Gift1;
	            btnSpecial1.image.color = new Color(0.31764707f, 0.31764707f, 0.31764707f, 0.7176471f);
	            break;
	        case 2:
	            btnBuy.interactable = !PlayerManager.Instance.Gift2;
	            btnSpecial2.image.color = new Color(0.31764707f, 0.31764707f, 0.31764707f, 0.7176471f);
	            break;
	    }
	    imgSpecialItem.sprite = specials[specialIndex];
	    imgDes.sprite = specialDes[specialIndex];
	    // Resizes the description image to match its new sprite.
	    imgDes.SetNativeSize();
	    // The price text is the giftprices entry followed by a dollar sign; an entry of 4.99
	    // displays as "4.99$".
	    txtPrice.text = GameData.giftprices[specialIndex] + "$";
	}
    /// <summary>
    /// Adds coin coins only when GetTickets reports that dia tickets were spent, and refreshes the
    /// top texts only then.
    /// </summary>
    void BuyCoinsWithDiamonds(int dia, int coin)
    {
        // In the other case a message is shown and nothing else changes.
        if (PlayerManager.Instance.GetTickets(dia))
        {
            PlayerManager.Instance.AddCoins(coin);
            UpdateTopTexts();
        }
        else
        {
            MessageWindow.Instance.ShowMessage("票不够");
        }
    }

    /// <summary>
    /// Opens the normal view. i picks the tab, 0 for diamonds and 1 for gifts; any other value
    /// leaves the tabs as they were. Gift buttons the player already owns are disabled and show the
    /// nobuy sprite.
    /// </summary>
    public void ShowShopNomalPanel(int i)
    {
        UIGameObject.SetActive(true);
        imgNomal.gameObject.SetActive(true);
        UpdateTopTexts();
        if (PlayerManager.Instance.Gift0)
        {
            imgGift0.sprite = nobuy;
            btnGift0.interactable = false;
        }
        else
        {
            imgGift0.sprite = buy;
            btnGift0.interactable = true;
        }
        if (PlayerManager.Instance.Gift1)
        {
            imgGift1.sprite = nobuy;
            btnGift1.interactable = false;
        }
        else
        {
            imgGift1.sprite = buy;
            btnGift1.interactable = true;
        }
        if (PlayerManager.Instance.Gift2)
        {
            imgGift2.sprite = nobuy;
            btnGift2.interactable = false;
        }
        else
        {
            imgGift2.sprite = buy;
            btnGift2.interactable = true;
        }
        // The special view, the car display and the other panels are hidden so only this view
        // shows.
        imgSpecial.gameObject.SetActive(false);
        CarPos.gameObject.SetActive(false);
        MapView.Instance.HidePanel();
        CarsView.Instance.HidePanel();
        switch (i)
        {
            case 0:
                ShowDiamond();
                break;
            case 1:
                ShowGift();
                break;
        }
        
    }

    /// <summary>
    /// Opens the special-offer view with a random offer preselected.
    /// </summary>
    public void ShowShopimgSpecialPanel()
    {
        UIGameObject.SetActive(true);
        UpdateTopTexts();
        imgNomal.gameObject.SetActive(false);
        imgNos.gameObject.SetActive(false);
        imgSpecial.gameObject.SetActive(true);
        CarPos.gameObject.SetActive(false);
        MapView.Instance.HidePanel();
        CarsView.Instance.HidePanel();
        // Integer Random.Range excludes its upper bound, so each call preselects offer 0, 1 or 2.
        UpdateSpecialInfo(UnityEngine.Random.Range(0, 3));
    }

    /// <summary>
    /// Opens the nos view; unlike the other two views it selects nothing, and only the top texts
    /// are refreshed.
    /// </summary>
    public void ShowShopNosPanel()
    {
        UIGameObject.SetActive(true);
        UpdateTopTexts();
        imgNomal.gameObject.SetActive(false);
        imgSpecial.gameObject.SetActive(false);
        imgNos.gameObject.SetActive(true);
        CarPos.gameObject.SetActive(false);
        MapView.Instance.HidePanel();
        CarsView.Instance.HidePanel();
    }

    /// <summary>
    /// Counterpart of the Show methods: it hides the shop and restores the car display and the cars
    /// view.
    /// </summary>
    public void HidePanel()
    {
        UIGameObject.SetActive(false);
        CarPos.gameObject.SetActive(true);
        CarsView.Instance.ShowPanel();
    }

    /// <summary>
    /// Copies all four PlayerManager balances into the top texts; each Show method and each ticket
    /// purchase calls it.
    /// </summary>
    public void UpdateTopTexts()
    {
        txtPlayerCoins.text = PlayerManager.Instance.Coins.ToString();
        txtPlayerTickets.text = PlayerManager.Instance.Tickets.ToString();
        txtPlayerNos.text = PlayerManager.Instance.Nos.ToString();
        txtPlayerStars.text = PlayerManager.Instance.Star.ToString();
    }

    /// <summary>
    /// Refreshes only the view that is open: the gift buttons when the normal view is active,
    /// otherwise the selected special offer. The nos view gets only the top texts. Gift purchases
    /// call this so the owned state shows at once.
    /// </summary>
    public void UpdateShopInfo()
    {
        UpdateTopTexts();
        if (imgNomal.gameObject.activeSelf)
        {
            if (PlayerManager.Instance.Gift0)
            {
                imgGift0.sprite = nobuy;
                btnGift0.interactable = false;
            }
            else
            {
                imgGift0.sprite = buy;
                btnGift0.interactable = true;
            }
            if (PlayerManager.Instance.Gift1)
            {
                imgGift1.sprite = nobuy;
                btnGift1.interactable = false;
            }
            else
            {
                imgGift1.sprite = buy;
                btnGift1.interactable = true;
            }
            if (PlayerManager.Instance.Gift2)
            {
                imgGift2.sprite = nobuy;
                btnGift2.interactable = false;
            }
            else
            {
                imgGift2.sprite = buy;
                btnGift2.interactable = true;
            }
        }
        else if (imgSpecial.gameObject.activeSelf)
        {
            UpdateSpecialInfo(specialIndex);
        }
    }
}
