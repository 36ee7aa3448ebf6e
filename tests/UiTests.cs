// Sound, tooltips, the language and fonts, the rules, the debug console and the helpers,
// each run through the program's own classes.
using System.Linq;
using UnityEngine;
using Xunit;

public class UiTests : GameTest
{
	/// <summary>
	/// Undoes the static state the tests change: debug mode, the locale, and the touches that keep
	/// a tooltip alive.
	/// </summary>
	public override void Dispose()
	{
		Preferences.debugMode = false;
		MonoSingleton<LocalizeManager>.Instance.setLocale(SystemLanguage.English);
		UICamera.activeTouches.Clear();
		Input.SetTouchCount(0);
		base.Dispose();
	}

	[Fact]
	public void theRulesButtonOpensTheRulesPageInThePlayersLanguage()
	{
		// The player's language gives the "fr" at the end of the expected page address; the
		// network is made reachable before the click.
		GameController.Instance.userProfile.language = SystemLanguage.French;
		Engine.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		GameObject button = new GameObject("Rules");
		button.AddComponent<UILabel>();
		ShowRulesButton rules = button.AddComponent<ShowRulesButton>();
		rules.wantedRule = "combats";
		// The given key names the localized string that the label receives.
		rules.PrepareStrings("Rules_Title");
		Assert.Equal(LocalizeManager.Instance.strFor(LocalizedStrCode.Rules_Title), button.GetComponent<UILabel>().text);

		// Sent by name, as NGUI sends clicks; the address joins the root, the page name, the
		// wanted rule, and the language suffix with the language code.
		button.SendMessage("OnClick");

		Assert.Equal(Preferences.rulesRootURL + "/" + Preferences.rulesPageName + "/combats/?" + Preferences.rulesLanguageSuffix + "fr", Engine.openedURLs.Last());
	}

	[Fact]
	public void theTooltipManagerShowsTheSimpleThenTheAdvancedText()
	{
		GameObject hovered = new GameObject("Close");
		TallenorGUITooltip tooltip = hovered.AddComponent<TallenorGUITooltip>();
		tooltip.text = "Treasury";
		tooltip.advText = "All your money";
		MonoSingleton<TooltipManager>.Instance.initialize();
		// A touch resting on the hovered object, with the touch count set to one, puts that object
		// under the pointer for the tooltip manager.
		UICamera.MouseOrTouch touch = new UICamera.MouseOrTouch();
		touch.current = hovered;
		UICamera.activeTouches.Add(touch);
		Input.SetTouchCount(1);

		runUntil(() => UITooltip.shownText != null, 100);
		Assert.Equal("Treasury", UITooltip.shownText);
		float shownAt = Time.time;
		runUntil(() => UITooltip.shownText.Contains("money"), 100);
		Assert.Equal("Treasury\nAll your money", UITooltip.shownText);
		// The advanced text may not come earlier than the gap between the two delays, less 0.15
		// seconds of slack for frame timing.
		Assert.True(Time.time - shownAt >= Preferences.tooltipAdvancedDisplayDelay - Preferences.tooltipSimpleDisplayDelay - 0.15f);

		// Removing the touch lets the tooltip hide again.
		UICamera.activeTouches.Clear();
		Input.SetTouchCount(0);
		runUntil(() => string.IsNullOrEmpty(UITooltip.shownText), 100);
	}

	[Fact]
	public void theHelpButtonsTooltipHidesWhenThePointerLeaves()
	{
		HelpButtonGUITooltip help = new GameObject("Help").AddComponent<HelpButtonGUITooltip>();
		// Hovering shows the help text; leaving clears the shown text to null.
		help.OnTooltip(true);
		Assert.Equal(LocalizeManager.Instance.strFor(LocalizedStrCode.GeneralStrings_Help_TT_ClickToShow), UITooltip.shownText);
		help.OnTooltip(false);
		Assert.Null(UITooltip.shownText);
	}

	[Fact]
	public void theDebugConsoleRunsATypedCommand()
	{
		// Debug mode is turned on for the console; fortifyAmount is static, so it is saved and
		// restored in finally even if an assert fails.
		Preferences.debugMode = true;
		uint fortifyAmount = Preferences.fortifyAmount;
		try
		{
			DebugCommand console = new GameObject("Debug").AddComponent<DebugCommand>();
			console.input = new GameObject("Input").AddComponent<UIInput>();
			console.output = new GameObject("Output").AddComponent<UILabel>();
			console.show();
			console.input.value = "fortifyAmount 1234";
			// Return submits the typed line; after one step the value is set, echoed in the
			// output, and the input is cleared.
			Input.PressKey(KeyCode.Return);
			Engine.Step();

			Assert.Equal(1234u, Preferences.fortifyAmount);
			Assert.Contains("1234", console.output.text);
			Assert.Equal(string.Empty, console.input.value);
		}
		finally
		{
			Preferences.fortifyAmount = fortifyAmount;
		}
	}

	[Fact]
	public void aDebugCommandGivesItsHelpAndRefusesBadValuesAndUnknownNames()
	{
		uint fortifyAmount = Preferences.fortifyAmount;
		DebugCommand console = new GameObject("Debug").AddComponent<DebugCommand>();

		// execute returns its result without show being called; a trailing "?" gives the command's
		// help as a warning.
		DebugCommandDefs.CommandResult help = console.execute("fortifyAmount ?");
		Assert.Equal(LogType.Warning, help.logType);
		Assert.StartsWith(DebugCommandDefs.helpMessage + "fortifyAmount", help.message);

		// A value that is not a number is refused with the format error and leaves the preference
		// as it was.
		DebugCommandDefs.CommandResult bad = console.execute("fortifyAmount lots");
		Assert.Equal(LogType.Error, bad.logType);
		Assert.Equal(DebugCommandDefs.wrongFormatError, bad.message);
		Assert.Equal(fortifyAmount, Preferences.fortifyAmount);

		DebugCommandDefs.CommandResult unknown = console.execute("noSuchCommand 3");
		Assert.Equal(LogType.Error, unknown.logType);
		Assert.Contains("noSuchCommand", unknown.message);

		// A lone "?" lists the commands, each on its own line.
		Assert.Contains("\nfortifyAmount", console.execute("?").ToString());
	}

	[Fact]
	public void aLanguageChangeReloadsTheTextsAndTheLabelsTakeTheLocalesFont()
	{
		LocalizeManager locale = MonoSingleton<LocalizeManager>.Instance;
		string english = locale.strFor(LocalizedStrCode.Rules_Title);
		// the French font, as its prefab would hold it
		UIFont frenchFont = (Resources.Load("Fonts/Font_French") as GameObject).AddComponent<UIFont>();
		GameObject labelObject = new GameObject("Label");
		UILabel label = labelObject.AddComponent<UILabel>();
		UIFont ownFont = (Resources.Load("Fonts/Arial") as GameObject).AddComponent<UIFont>();
		label.bitmapFont = ownFont;
		// The component leaves the label's own font alone while the locale is English.
		labelObject.AddComponent<LocalizeLabelFont>();
		Assert.Same(ownFont, label.bitmapFont);

		// The profile, the locale and the label's font are each switched by their own call, and
		// setLocaleFont then picks the French font.
		GameController.Instance.userProfile.onChangeLocalization(SystemLanguage.French);
		locale.setLocale(SystemLanguage.French);
		labelObject.GetComponent<LocalizeLabelFont>().setLocaleFont();

		Assert.Equal(SystemLanguage.French, GameController.Instance.userProfile.language);
		Assert.NotEqual(english, locale.strFor(LocalizedStrCode.Rules_Title));
		Assert.Same(frenchFont, label.bitmapFont);

		// Back in English the label gets its own font again, so the component keeps the font the
		// label started with.
		locale.setLocale(SystemLanguage.English);
		labelObject.GetComponent<LocalizeLabelFont>().setLocaleFont();
		Assert.Same(ownFont, label.bitmapFont);
		Assert.Equal(english, locale.strFor(LocalizedStrCode.Rules_Title));
	}

	[Fact]
	public void theHelpersRunInTheFrameLoop()
	{
		GameObject helpers = new GameObject("Helpers");
		helpers.AddComponent<FPSDisplay>();
		helpers.AddComponent<UIRoot>();
		helpers.AddComponent<UIRootAdjustment>();
		InputFocusHelper focus = helpers.AddComponent<InputFocusHelper>();
		bool focused = false;
		focus.onFocusIn = () => focused = true;
		Scene_Test_Fonts fonts = new GameObject("Fonts").AddComponent<Scene_Test_Fonts>();
		fonts.label1 = new GameObject("L1").AddComponent<UILabel>();
		fonts.label2 = new GameObject("L2").AddComponent<UILabel>();
		fonts.label3 = new GameObject("L3").AddComponent<UILabel>();
		new GameObject("Doomed").AddComponent<WaitAndDestroy>();
		new GameObject("Test2D3D").AddComponent<Test2D3D>();
		// a background for a player whose nation is not known
		GameController.Instance.players.current = new Player(new PlayerId(9), (NationId)TallenorId.noID, "Nobody");
		GameObject background = new GameObject("Background");
		background.SetActive(false);
		background.AddComponent<GUIBackgroundSwitcher>().nationsBackground = new Texture[] { new Texture2D(1, 1) };

		// Console output is captured while the frame loop runs, so any exception a helper prints
		// fails the test.
		System.IO.TextWriter console = System.Console.Out;
		System.IO.StringWriter log = new System.IO.StringWriter();
		System.Console.SetOut(log);
		try
		{
			helpers.SendMessage("OnSelect", true);
			// The background is activated inside the capture, so its start-up runs while output is
			// recorded.
			background.SetActive(true);
			Engine.Run(100);
		}
		finally
		{
			System.Console.SetOut(console);
		}

		Assert.DoesNotContain("Exception:", log.ToString());
		Assert.True(focused);
		Assert.False(string.IsNullOrEmpty(fonts.label1.text));
		Assert.Null(GameObject.Find("Doomed"));
		Assert.Contains("S_GUI_SpyEcoSubFort", Engine.loadedScenes);
	}
}
