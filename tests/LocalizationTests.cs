// Localization and the JSON file reading and writing it rests on.
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class LocalizationTests : GameTest
{
	[Fact]
	public void englishThenFrenchTextsComeFromTheLocalizationFile()
	{
		// A fresh engine starts in English.
		LocalizeManager manager = LocalizeManager.Instance;
		Assert.Equal(SystemLanguage.English, manager.currentLocale);
		Assert.Equal("Spring", manager.strFor(LocalizedStrCode.GeneralStrings_Season_Spring));

		manager.setLocale(SystemLanguage.French);

		Assert.Equal(SystemLanguage.French, manager.currentLocale);
		Assert.Equal("Printemps", manager.strFor(LocalizedStrCode.GeneralStrings_Season_Spring));
	}

	[Fact]
	public void anAbsentKeyGivesTheCodesNameAndAnUnknownLanguageGivesEnglish()
	{
		LocalizeManager manager = LocalizeManager.Instance;
		// LocalizedStrCode.None has no text, so strFor falls back to the code's name.
		Assert.Equal("None", manager.strFor(LocalizedStrCode.None));

		manager.setLocale(SystemLanguage.French);
		// German has no texts, so the locale falls back to English even though French was set just
		// before.
		manager.setLocale(SystemLanguage.German);

		Assert.Equal(SystemLanguage.English, manager.currentLocale);
		Assert.Equal("Spring", manager.strFor(LocalizedStrCode.GeneralStrings_Season_Spring));
	}

	[Fact]
	public void loadGivesNullForAMissingABrokenOrANonObjectFile()
	{
		string broken = Path.Combine(tempDir, "broken.json");
		File.WriteAllText(broken, "{ \"game\": ");
		string array = Path.Combine(tempDir, "array.json");
		File.WriteAllText(array, "[1, 2]");

		// A missing file, truncated JSON and a top-level array all give null rather than an
		// exception.
		Assert.Null(ParserUtil.load(Path.Combine(tempDir, "missing.json")));
		Assert.Null(ParserUtil.load(broken));
		Assert.Null(ParserUtil.load(array));
	}

	[Fact]
	public void saveWithoutForceRefusesAnExistingFileAndWithForceReplacesIt()
	{
		string path = Path.Combine(tempDir, "New", "cfg.json");
		// Saving creates the missing "New" folder. Numbers read back by load come as long values,
		// so 1 is read as 1L.
		Assert.True(ParserUtil.save(new Dictionary<string, object> { { "a", 1 } }, path));

		// Without force, saving over an existing file throws FileExistsException and leaves the
		// old value 1 in place.
		Assert.Throws<FileExistsException>(() => ParserUtil.save(new Dictionary<string, object> { { "a", 2 } }, path));
		Assert.Equal(1L, ParserUtil.load(path)["a"]);

		Assert.True(ParserUtil.save(new Dictionary<string, object> { { "a", 3 } }, path, true));
		Assert.Equal(3L, ParserUtil.load(path)["a"]);
	}
}
