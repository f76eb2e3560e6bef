/*
 * Tests start-up and saving, languages, the settings window, the ads choice, the XML helper and
 * the config and tool-charge values. Scene.New starts a new game in a given system language and,
 * when given a path, loads the player saved there. Language tests check both text labels and title
 * sprites, which are looked up by key for the current language. The config and tool tests call
 * ConfigDataManager and SmithTool directly without a scene.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityWindowsSerializer;
using Xunit;

public class StartTests
{
	[Fact]
	public void StartMakesOrLoadsThePlayerAndPauseSaves()
	{
		// A new player takes the system language and starts with 150 gold, music and ads on.
		Scene.New(SystemLanguage.German);
		Assert.Equal(SystemLanguage.German, Scene.Player.langName);
		Assert.Equal(150, Scene.Player.gold);
		Assert.True(ControlGame.Instance.GetComponent<AudioSource>().isPlaying);
		Assert.True(ControlGame.Instance.adsAllow);
		Assert.NotNull(ControlGame.Instance.googleAnalytics);

		Scene.Player.gold = 77;
		Scene.Player.soundOn = false;
		// A pause saves the player, so the next start with the save path loads 77 gold, German and
		// the muted music, and ignores French.
		ControlGame.Instance.gameObject.SendMessage("OnApplicationPause", true);
		Scene.New(SystemLanguage.French, Application.persistentDataPath);
		Assert.Equal(77, Scene.Player.gold);
		Assert.Equal(SystemLanguage.German, Scene.Player.langName);
		Assert.False(ControlGame.Instance.GetComponent<AudioSource>().isPlaying);

		Scene.New(SystemLanguage.French);
		// Without a save, French as the system language gives English.
		Assert.Equal(SystemLanguage.English, Scene.Player.langName);
	}

	// A title sprite, made as a scene loads it: its key is set before its Awake.
	static Image Title(string tag = "Untagged")
	{
		GameObject template = Scene.Obj("Title");
		template.AddComponent<Image>();
		// The key goes on the template so the copy already has it when its Awake runs.
		template.AddComponent<ImageTextParams>().keyText = "victory";
		GameObject title = (GameObject)Object.Instantiate(template);
		title.tag = tag;
		Object.Destroy(template);
		return title.GetComponent<Image>();
	}

	[Fact]
	public void TextsAndTextSpritesFollowTheLanguageWithEnglishForTheRest()
	{
		Scene.New(SystemLanguage.Russian);
		Text label = Scene.Add<Text>("Label", "UIText");
		label.gameObject.AddComponent<UIText>().keyString = "continue";
		Image title = Title();
		Scene.Frames(1);
		Assert.Equal("ПРОДОЛЖИТЬ", label.text);
		Assert.Equal("ui_victory_ru", title.sprite.name);
		// GetText can ask for any language, not only the player's.
		Assert.Equal("WEITER", ControlGame.Instance.languageText.GetText(SystemLanguage.German, "continue"));

		Scene.Player.langName = SystemLanguage.German;
		// A title made while German is set gets the English sprite.
		Assert.Equal("ui_victory_en", Title().sprite.name);
		// An unknown key gives an empty string.
		Assert.Equal(string.Empty, ControlGame.Instance.languageText.GetText("no_such_key"));
	}

	[Fact]
	public void SettingsShowAndChangeSoundEffectsAndLanguage()
	{
		Scene.New();
		Toggle sound = Scene.Add<Toggle>("ToggleSound", "configParam");
		Toggle sfx = Scene.Add<Toggle>("ToggleSFX", "configParam");
		Toggle russian = Scene.Add<Toggle>("ToggleLangRussian", "configParam");
		Toggle english = Scene.Add<Toggle>("ToggleLangEnglish", "configParam");
		Scene.Add<WindowConfig>("DialogConfig");
		Scene.Frames(1);
		// The sound toggle is off while sound plays, and English is the shown language.
		Assert.False(sound.isOn);
		Assert.False(sfx.isOn);
		Assert.True(english.isOn);
		Assert.False(russian.isOn);

		AudioSource music = ControlGame.Instance.GetComponent<AudioSource>();
		sound.isOn = true;
		sound.gameObject.AddComponent<BtnClick>().btnType = BtnType.config_sound;
		// A click with the toggle on mutes sound and stops the music; with it off the music plays
		// again.
		sound.GetComponent<BtnClick>().Clicked();
		Assert.False(Scene.Player.soundOn);
		Assert.False(music.isPlaying);
		sound.isOn = false;
		sound.GetComponent<BtnClick>().Clicked();
		Assert.True(music.isPlaying);

		sfx.isOn = true;
		sfx.gameObject.AddComponent<BtnClick>().btnType = BtnType.config_sfx;
		sfx.GetComponent<BtnClick>().Clicked();
		Assert.False(Scene.Player.sfxOn);

		Text label = Scene.Add<Text>("Label", "UIText");
		label.gameObject.AddComponent<UIText>().keyString = "map";
		// The title carries the imageTextLang tag, and it switches to the Russian sprite along
		// with the label when Russian is clicked.
		Image title = Title("imageTextLang");
		russian.gameObject.AddComponent<BtnClick>().btnType = BtnType.config_lang;
		russian.GetComponent<BtnClick>().Clicked();
		Assert.Equal(SystemLanguage.Russian, Scene.Player.langName);
		Assert.Equal("КАРТА", label.text);
		Assert.Equal("ui_victory_ru", title.sprite.name);
	}

	[Fact]
	public void AdsAreChosenByPurchaseAndTestFlags()
	{
		Scene.New();
		Assert.True(CommonFunctional.StartAds(0));
		PlayerPrefs.SetInt("adMobTest", 1);
		// A set test flag for an ad network turns its ads off until its matching OK flag is set.
		Assert.False(CommonFunctional.StartAds(0));
		PlayerPrefs.SetInt("adMobTestOK", 1);
		Assert.True(CommonFunctional.StartAds(0));
		PlayerPrefs.SetInt("adsUnityTest", 1);
		Assert.False(CommonFunctional.StartAds(1));

		// The type stays 0 while its OK flag is set; with it cleared and the other OK flag set,
		// the type becomes 1.
		CommonFunctional.SetAdsType(0);
		Assert.Equal(0, PlayerPrefs.GetInt("typeAdsNet"));
		PlayerPrefs.SetInt("adMobTestOK", 0);
		PlayerPrefs.SetInt("adsUnityTestOK", 1);
		CommonFunctional.SetAdsType(0);
		Assert.Equal(1, PlayerPrefs.GetInt("typeAdsNet"));

		// A purchase turns ads off.
		Scene.Player.hasPurchase = true;
		Assert.False(CommonFunctional.StartAds(1));
	}

	[Fact]
	public void TheXmlHelperRoundTripsAndGivesTheDefaultForABadFile()
	{
		string file = Path.Combine(Directory.CreateTempSubdirectory().FullName, "list.xml");
		WP8Serialize.WriteXML(file, new List<int> { 3, 5 });
		Assert.Equal(new List<int> { 3, 5 }, WP8Serialize.ReadXML<List<int>>(file));
		File.WriteAllText(file, "not xml");
		// A file that cannot be read as XML gives null, the default for a list.
		Assert.Null(WP8Serialize.ReadXML<List<int>>(file));
	}

	[Fact]
	public void ConfigParametersAndToolCharges()
	{
		ConfigDataManager config = new ConfigDataManager();
		Assert.Equal(50, config.GetParameterInt("StarPrice"));
		Assert.Equal(45f, config.GetParameterFloat("MaxGoldBonus"));
		Assert.Equal(string.Empty, config.GetParameterString("itemNameCode"));
		Assert.Equal(ToolPriorityStoneStatus.stone1, config.GetStonePriority(ToolType.hammer, ItemType.blue));
		Assert.Equal(ToolPriorityStoneStatus.stone0, config.GetStonePriority(ToolType.pick, ItemType.purple));
		Assert.Equal(1.7f, config.tableValueStonePriority[ToolPriorityStoneStatus.stone3][ToolUpdateLevel.lvl3]);

		SmithTool tool = new SmithTool(ToolType.showel);
		// 70 percent is not a charge yet; 45 more caps the charge at 100 percent and gives one
		// charge.
		tool.AddToolCharged(70f);
		Assert.Equal(0, tool.GetCountCharge());
		tool.AddToolCharged(45f);
		Assert.Equal(100f, tool.PercentCharged());
		Assert.Equal(1, tool.GetCountCharge());
		// Using the tool spends the charge and resets the percent to 0.
		tool.ActivateTool();
		Assert.False(tool.ToolCharged());
		Assert.Equal(0f, tool.PercentCharged());

		// With two bought charges, added percent stays at 0, and using the tool leaves one charge.
		tool.BuyCharge(2);
		tool.AddToolCharged(30f);
		Assert.Equal(0f, tool.PercentCharged());
		tool.ActivateTool();
		Assert.Equal(1, tool.GetCountCharge());
	}
}
