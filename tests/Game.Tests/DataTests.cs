// The data layer: the game's Inits load the data files (XMLManager) into their handlers, and once PlayerPrefs
// "XMLVersion" is set they read the binary copy that GameHandler saved from a download (BGDataSaver).
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test wires up only the handlers it needs, each on its own GameObject, and links every
/// handler to its Init and DataManager by hand, with the manager pointing back to the handler.
/// </summary>
public class DataTests : IDisposable
{
	/// <summary>
	/// A fresh folder for each test instance, since BG_DATA_PATH is pointed at it; Dispose deletes
	/// it.
	/// </summary>
	readonly string dataPath = Path.Combine(Path.GetTempPath(), "bg-data-tests-" + Guid.NewGuid().ToString("N"));
	/// <summary>
	/// Kept so Dispose can put the variable back; a null value there removes it again.
	/// </summary>
	readonly string oldDataPath = Environment.GetEnvironmentVariable("BG_DATA_PATH");
	readonly int workers, ports;

	public DataTests()
	{
		// These limits are read before any handler runs, so Dispose can restore them for the tests
		// that follow.
		System.Threading.ThreadPool.GetMaxThreads(out workers, out ports); // BGClientInit caps the process's pool at 1
		Environment.SetEnvironmentVariable("BG_DATA_PATH", dataPath);
		EngineLoop.Reset();
	}

	public void Dispose()
	{
		EngineLoop.Reset();
		System.Threading.ThreadPool.SetMaxThreads(workers, ports);
		Environment.SetEnvironmentVariable("BG_DATA_PATH", oldDataPath);
		// The folder exists only if something was saved into it, as in the download test.
		if (Directory.Exists(dataPath)) Directory.Delete(dataPath, true);
	}

	/// <summary>
	/// The GameObject takes the component's type name.
	/// </summary>
	static T Add<T>() where T : Component => new GameObject(typeof(T).Name).AddComponent<T>();

	/// <summary>
	/// The tutorial handler and the local storage handler are set up together, and the tutorial
	/// manager points back to its handler as in the other scenes.
	/// </summary>
	static void TutorialScene()
	{
		var local = Add<LocalStorageHandler>();
		local.localStorageDataManager = Add<LocalStorageDataManager>();
		local.localStorageDataManager.localStorageHandler = local;
		var tutorial = Add<TutorialHandler>();
		tutorial.tutorialInit = Add<TutorialInit>();
		tutorial.tutorialDataManager = Add<TutorialDataManager>();
		tutorial.tutorialDataManager.tutorialHandler = tutorial;
	}

	[Fact]
	public void InitsLoadTheRecordsOfTheirDataFiles()
	{
		var language = Add<LanguageHandler>();
		language.languageInit = Add<LanguageInit>();
		language.languageDataManager = Add<LanguageDataManager>();
		language.languageDataManager.languageHandler = language;
		language.Initialization();
		Assert.Equal("Unlocks at level {0}", LanguageHandler.get.data.GetText("unlockatlevel"));
		// A text id that is not in the data comes back as "[language]", not as null or an error.
		Assert.Equal("[language]", LanguageHandler.get.data.GetText("no_such_text"));

		var client = Add<BGClientHandler>();
		client.bgClientInit = Add<BGClientInit>();
		client.bgClientDataManager = Add<BGClientDataManager>();
		client.bgClientDataManager.bgClientHandler = client;
		client.Initialization();
		Assert.Equal("BGCommand", BGClientHandler.get.data.GetCommandStr("msgBGCommand"));
		Assert.Equal(10020001, BGClientHandler.get.data.GetCommandInt("plantCrop"));
		Assert.Equal((int)TypesData.ClientCommand.BuildMine, BGClientHandler.get.data.GetCommandInt("BuildMine"));
		// An unknown command gives 0.
		Assert.Equal(0, BGClientHandler.get.data.GetCommandInt("no_such_command"));

		var buildings = Add<BuildingHandler>();
		buildings.buildingInit = Add<BuildingInit>();
		buildings.buildingDataManager = Add<BuildingDataManager>();
		buildings.buildingDataManager.buildingHandler = buildings;
		buildings.Initialization();
		// The building records fall into ten distinct types.
		Assert.Equal(10, BuildingHandler.get.BuildingsTypeData.Values.Select(b => b.Type).Distinct().Count());
		Assert.Equal("7061", BuildingHandler.get.data.GetBuildingDataByID_NotClone("3004").CreateID);
		// Sorted so that the test does not depend on the order in which the store's buildings come
		// back.
		Assert.Equal(new[] { "1001", "1002", "2001", "3001" }, BuildingHandler.get.data.GetBuildingsByUIType(TypesData.STORE_TYPE_BUILDING).Select(b => b.ID).OrderBy(id => id));

		TutorialScene();
		TutorialHandler.get.Initialization();
		Assert.Equal(new[] { "1", "2", "3" }, TutorialHandler.get.tutorialsData.Select(t => t.ID));
		Assert.Equal("7001", TutorialHandler.get.tutorialsData[0].TargetID[0]);
	}

	[Fact]
	public void HintsAreChosenForThePlayersLevel()
	{
		var hints = Add<HintHandler>();
		hints.hintsInit = Add<HintInit>();
		hints.hintsDataManager = Add<HintDataManager>();
		hints.hintsDataManager.hintHandler = hints;
		var level = Add<LevelHandler>();
		hints.Initialization();

		level.Level = 1;
		// Forty draws, so that both level-1 hints should turn up; Distinct and OrderBy leave a
		// sorted set of what was shown.
		var shown = Enumerable.Range(0, 40).Select(_ => { string text = null; HintHandler.get.data.GetHintAndReturnMethodStart(t => text = t); return text; }).Distinct().OrderBy(t => t);
		Assert.Equal(new[] { "hint_1", "hint_2" }, shown);
		level.Level = 101;
		string none = null;
		HintHandler.get.data.GetHintAndReturnMethodStart(t => none = t);
		// At level 101 the callback either gets null or is never called, and either way none stays
		// null.
		Assert.Null(none);
	}

	[Fact]
	public void DownloadedDataIsReadFromTheBinaryCopyOnceXMLVersionIsSet()
	{
		var game = Add<GameHandler>();
		TutorialScene();
		string downloaded = "<ArrayOfTutorialTypeData><TutorialTypeData><ID>9</ID><RequireLevel>4</RequireLevel><TargetID><string>7020</string></TargetID></TutorialTypeData></ArrayOfTutorialTypeData>";
		// Saving the downloaded XML writes a .bin file named after the data under the BG_DATA_PATH
		// folder.
		game.OnXMLDownLoadComplete(downloaded, "Game_TutorialData");
		Assert.True(File.Exists(Path.Combine(dataPath, "Game_TutorialData.bin")));

		PlayerPrefs.SetString("XMLVersion", "2");
		TutorialHandler.get.Initialization();
		// Only the downloaded record is present, which shows the binary copy was read in place of
		// the shipped data with its three tutorials.
		var tutorial = Assert.Single(TutorialHandler.get.tutorialsData);
		Assert.Equal("9", tutorial.ID);
		Assert.Equal(4, tutorial.RequireLevel);
		Assert.Equal("7020", tutorial.TargetID[0]);
	}
}
