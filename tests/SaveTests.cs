/*
 * Round-trips an AppConfig through ESXMLSerializer, once as saved data and once as strings.
 * LocalSaveConfig.Init runs after each change of Application.platform. On the player platform the
 * save becomes a file under persistentDataPath, while on the editor platform no file appears, yet
 * the data still loads. The finally block restores the player settings for the other tests.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class SaveTests
{
	static readonly AppConfig Config = new AppConfig { bundleID = "com.a", version = "1.2", platform = Platform.Android };

	static void AssertSameConfig(AppConfig loaded)
	{
		Assert.Equal(Config.bundleID, loaded.bundleID);
		Assert.Equal(Config.version, loaded.version);
		Assert.Equal(Config.platform, loaded.platform);
	}

	[Fact]
	public void SavesRoundTripOnPlayerAndEditorPlatforms()
	{
		string dataPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		Application.persistentDataPath = dataPath;
		try
		{
			Application.platform = RuntimePlatform.LinuxPlayer;
			LocalSaveConfig.Init();
			ESXMLSerializer.Serialize("player", Config);
			Assert.True(File.Exists(Path.Combine(dataPath, "player")));
			AssertSameConfig(ESXMLSerializer.Deserialize<AppConfig>("player"));

			Application.platform = RuntimePlatform.OSXEditor;
			LocalSaveConfig.Init();
			ESXMLSerializer.Serialize("editor", Config);
			AssertSameConfig(ESXMLSerializer.Deserialize<AppConfig>("editor"));
			Assert.False(File.Exists(Path.Combine(dataPath, "editor")));
			// A key that was never saved gives null rather than throwing.
			Assert.Null(ESXMLSerializer.Deserialize<AppConfig>("never saved"));
		}
		finally
		{
			Application.platform = RuntimePlatform.LinuxPlayer;
			LocalSaveConfig.Init();
		}
	}

	[Fact]
	public void StringsRoundTripAndBadXmlGivesNull()
	{
		AssertSameConfig(ESXMLSerializer.Deserialize2<AppConfig>(ESXMLSerializer.Serialize2(Config)));
		Assert.Null(ESXMLSerializer.Deserialize2<AppConfig>("not xml"));
	}
}
