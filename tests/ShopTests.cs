/*
 * Drives the shop and window buttons through the test Scene helper, which builds game objects,
 * clicks buttons, runs frames and records requested scenes. Each test builds only the objects a
 * window reads, then checks the player's gold, stars or tools, the loaded level, and whether the
 * window was destroyed. PriceDigits and Article build the price display and the store item that a
 * window or button looks up.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests
{
	// An ImagePrice object with its four digit images.
	static Image[] PriceDigits(GameObject parent)
	{
		GameObject price = Scene.Obj("ImagePrice", "ImagePrice", parent);
		Image[] digits = new Image[4];
		// The digits are named PriceNum1 to PriceNum4 under ImagePrice, and the assertions index
		// them left to right.
		for (int i = 0; i < 4; i++) digits[i] = Scene.Add<Image>("PriceNum" + (i + 1), "Untagged", price);
		return digits;
	}

	/// <summary>
	/// The article sits on the button's own object, and an empty price lets the window fill it from
	/// its SKU.
	/// </summary>
	static ShopArticleParams Article(BtnClick button, string sku, string price = "")
	{
		ShopArticleParams article = button.gameObject.AddComponent<ShopArticleParams>();
		article.storeSKU = sku;
		article.storeSKUprice = price;
		return article;
	}

	[Fact]
	public void AToolChargeIsBoughtThroughItsPlusButton()
	{
		Scene.New();
		Scene.Player.activeTools.Add(new SmithTool(ToolType.hammer));
		GameObject tool = Scene.Ui<DragTool>("ToolHammer", null).gameObject;
		tool.GetComponent<DragTool>().toolType = ToolType.hammer;
		tool.AddComponent<Animator>();
		Image icon = Scene.Add<Image>("IconActive", "Untagged", tool);
		icon.sprite = CommonFunctional.GetSpriteByName("weapons", "weapons_hammer1");
		Text count = Scene.Add<Text>("Count", "Untagged", tool);
		Scene.Ui<RedLine>("Line", tool).typeLine = 2;
		// The plus button keeps its tool object as a shared parameter before asking for the charge
		// dialog, and the window reads that parameter later.
		Scene.Button("Plus", BtnType.plus, tool).Clicked();
		Assert.Same(tool, ControlGame.Instance.configDataManager.parameterGO);
		Assert.True(Scene.Requested("DialogBuyCharge"));

		GameObject window = Scene.Obj("CanvasUIBuyCharge", "UIWindow");
		Image toolImage = Scene.Add<Image>("ImageTool", "Untagged", window);
		window.AddComponent<WindowBuyCharge>();
		BtnClick buy = Scene.Button("BuyCharge", BtnType.buy_charges, window);
		Article(buy, "ToolCharge");
		Image[] digits = PriceDigits(window);
		// One frame lets the window fill itself after its image, button and price digits exist.
		Scene.Frames(1);
		// A two-digit price leaves the first digit off and puts 6 and 2 in the next two, so the
		// charge costs 62.
		Assert.Same(icon.sprite, toolImage.sprite);
		Assert.False(digits[0].enabled);
		Assert.Equal("ui_6", digits[1].sprite.name);
		Assert.Equal("ui_2", digits[2].sprite.name);
		CommonFunctional.SetImageNumber(digits[0].transform.parent.gameObject, "1250", "ui_sprites", "Image");	// a longer price shows every digit
		Assert.True(digits[0].enabled && digits[3].enabled);
		Assert.Equal("ui_0", digits[3].sprite.name);

		Scene.Player.gold = 61;	// the price shown is the price paid
		// 61 gold is one short of 62, so the buy only opens the not-enough-gold dialog.
		buy.Clicked();
		Assert.True(Scene.Requested("DialogNotGold"));
		Scene.Player.gold = 150;
		buy.Clicked();
		// With 150 gold the charge is bought: the count reads 1, 150 - 62 = 88 gold is left, and
		// the window is destroyed.
		Assert.True(tool.GetComponent<DragTool>().GetSmithTool().ToolCharged());
		Assert.Equal("1", count.text);
		Assert.Equal(88, Scene.Player.gold);
		Assert.False(window);
	}

	[Fact]
	public void MissingStarsAreBoughtForTheItemLevel()
	{
		Scene.New();
		MapLevel item = Scene.Add<MapLevel>("Item", "pointLevel");
		item.isItem = true;
		item.gameLevelNumber = 19;
		item.starsAmount = 45;
		// Eighteen finished levels with 2 stars each give 36 stars, so 45 - 36 = 9 are missing for
		// the item on level 19.
		for (int i = 1; i <= 18; i++) Scene.Player.listLevels.Add(new LevelStatistic(i, 2, 100));
		Scene.Player.numLevel = 19;
		Scene.Player.mapLevel = "MapLocal1";
		Scene.Player.gold = 500;

		GameObject taskWindow = Scene.Obj("CanvasUIWinTask", "UIWindow");
		// The buy-stars button in the task window closes that window and opens the buy dialog.
		Scene.Button("Button_BuyStars", BtnType.buy_stars, taskWindow).Clicked();
		Assert.False(taskWindow);
		Assert.True(Scene.Requested("DialogBuyStars"));

		GameObject window = Scene.Obj("DialogBuyStars");
		Text starsCount = Scene.Add<Text>("TextStarsCount", "UIText", window);
		BtnClick buy = Scene.Button("BuyStars", BtnType.buy_stars, window);
		ShopArticleParams article = Article(buy, "StarPrice");
		// The window is added last with no frame run, so the star count and price are set as it is
		// added: 9 stars at 50 each give 450.
		window.AddComponent<WindowsBuyStars>();
		Assert.Equal("9", starsCount.text);
		Assert.Equal("450", article.storeSKUprice);

		// Buying raises levels 1 to 9 to 3 stars, one star each, leaves level 10 at 2, takes 450
		// of 500 gold and reloads the player's map.
		buy.Clicked();
		Assert.Equal(45, Scene.Player.GetAllStars());
		Assert.Equal(3, Scene.Player.listLevels[8].stars);
		Assert.Equal(2, Scene.Player.listLevels[9].stars);
		Assert.Equal(50, Scene.Player.gold);
		Assert.Equal("MapLocal1", Application.loadedLevelName);
	}

	[Fact]
	public void TheShopSellsGoldOnlyWhenTheStoreIsPaid()
	{
		Scene.New();
		Scene.Button("Shop", BtnType.shop).Clicked();
		Assert.True(Scene.Requested("Shop"));

		BtnClick pack = Scene.Button("GoldPack", BtnType.store_purchase);
		// With storeGoods set, the click alone leaves hasPurchase off and gold at the starting
		// 150.
		Article(pack, "gold_pack_1").storeGoods = true;
		pack.Clicked();
		Assert.False(Scene.Player.hasPurchase);
		Assert.Equal(150, Scene.Player.gold);

		GameObject notGold = Scene.Obj("CanvasUINotGold", "UIWindow");
		// Clearing the requests makes the next check see only the request from the buy-gold
		// button.
		Application.requestedLevels.Clear();
		Scene.Button("BuyGold", BtnType.buy_gold, notGold).Clicked();
		Assert.False(notGold);
		Assert.True(Scene.Requested("Shop"));

		// With a null parent the digits sit at the scene root, where the moves button's window
		// finds them.
		Image[] digits = PriceDigits(null);
		Article(Scene.Button("Moves", BtnType.buy_moves), "MoveAmount");
		Scene.Frames(1);
		// The moves price 150 fills the first three digits and turns the fourth off.
		Assert.Equal("ui_1", digits[0].sprite.name);
		Assert.Equal("ui_5", digits[1].sprite.name);
		Assert.Equal("ui_0", digits[2].sprite.name);
		Assert.False(digits[3].enabled);
	}

	[Fact]
	public void TheCreatedItemWindowShowsTheNewItem()
	{
		// Covers a tool, a plain item, and no item parameter at all.
		foreach (string itemName in new string[] { "weapons_hammer1", "weapons_sword1", null })
		{
			Scene.New();
			if (itemName != null) ControlGame.Instance.configDataManager.parameterItemString = new GameParameter<string>("itemNameCode", itemName);
			GameObject window = Scene.Obj("CanvasUIWinCreatedItem", "UIWindow");
			GameObject toolHead = Scene.Add<ImageTextParams>("Head2", "Untagged", window).gameObject;
			GameObject itemHead = Scene.Add<ImageTextParams>("Head3", "Untagged", window).gameObject;
			Image image = Scene.Add<Image>("ImageTask1", "Untagged", window);
			window.AddComponent<WindowCreatedItem>();
			Scene.Frames(1);

			// Without an item name the window destroys itself.
			Assert.Equal(itemName != null, (bool)window);
			if (itemName == "weapons_hammer1")
			{
				// A hammer becomes an active tool: the item heading is hidden and the image shows
				// the hammer sprite.
				Assert.Equal(ToolType.hammer, Scene.Player.activeTools[0].toolType);
				Assert.False(Scene.Active(itemHead));
				Assert.Equal("weapons_hammer1", image.sprite.name);
			}
			else if (itemName != null)
			{
				// The sword is no tool, so no tool is added and the tool heading is hidden
				// instead.
				Assert.Empty(Scene.Player.activeTools);
				Assert.False(Scene.Active(toolHead));
			}
		}
	}

	[Fact]
	public void QuitCloseAndPlayButtons()
	{
		Scene.New();
		string[,] closes = {
			{ "ButtonX_Shop", "CanvasUIShop" }, { "ButtonX_Task", "CanvasUIWinTask" }, { "ButtonX_NotGoldDialog", "CanvasUINotGold" },
			{ "ButtonX_BuyCharge", "CanvasUIBuyCharge" }, { "ButtonX_PauseDialog", "CanvasUIDialogPause" }, { "ButtonX_TimeLevelDialog", "CanvasUIDialogTimeLevel" },
			{ "ButtonX_NotMatch3Dialog", "CanvasUIDialogNotMatch3" }, { "ButtonX_ComingSoonDialog", "CanvasUIDialogComingSoon" },
			{ "ButtonX_MindBreakerDialog", "CanvasUIDialogMindBreaker" }, { "ButtonX_RatingDialog", "CanvasUIDialogRatingApp" },
			{ "ButtonX_ConfigDialog", "CanvasUIDialogConfig" },
			{ "ButtonX_CreatedItem", "CanvasUIWinCreatedItem" } };
		// Every close button is of quit type and destroys the window named next to it.
		for (int i = 0; i < closes.GetLength(0); i++)
		{
			GameObject window = Scene.Obj(closes[i, 1], "UIWindow");
			Scene.Button(closes[i, 0], BtnType.quit).Clicked();
			Assert.False(window, closes[i, 0]);
		}

		GameObject rating = Scene.Obj("CanvasUIDialogRatingApp", "UIWindow");
		// Continue on the rating dialog prints an application-open message and closes the dialog.
		Assert.Contains("Application: open https://play.google.com/store/apps/details", Scene.Printed(Scene.Button("ButtonContinue_RatingDialog", BtnType.quit).Clicked));
		Assert.False(rating);

		Scene.Button("ButtonStopPlay", BtnType.quit).Clicked();
		Assert.True(Scene.Requested("DialogPause"));
		Scene.Button("ButtonConfig", BtnType.config).Clicked();
		Assert.True(Scene.Requested("DialogConfig"));
		Scene.Button("ButtonPlay", BtnType.play).Clicked();
		Assert.True(Scene.Requested("levelTask"));

		string ad = "Ads: an advertisement was shown";
		// The ads object is kept across level loads, and playing the task prints an ad message and
		// loads the player's game level.
		Object.DontDestroyOnLoad(Scene.Add<AdsCommon>("Ads", "adMobObject"));
		Scene.Player.gameLevel = "templateGamePole1";
		Assert.Contains(ad, Scene.Printed(Scene.Button("ButtonPlay_Task", BtnType.play).Clicked));
		Assert.Equal("templateGamePole1", Application.loadedLevelName);

		Scene.Player.listLevels.Add(new LevelStatistic(1, 3, 300));
		Scene.Player.mapLevel = "MapLocal2";
		Scene.Player.numLevel = 20;
		// With level 20 the quit shows an ad and loads the player's map MapLocal2; with level 19
		// it loads MapGlobal1 instead.
		Assert.Contains(ad, Scene.Printed(Scene.Button("ButtonQuit", BtnType.quit).Clicked));
		Assert.Equal("MapLocal2", Application.loadedLevelName);
		Scene.Player.numLevel = 19;
		Scene.Button("ButtonQuit", BtnType.quit).Clicked();
		Assert.Equal("MapGlobal1", Application.loadedLevelName);
	}
}
