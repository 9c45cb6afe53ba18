/*
 * Checks shared helpers through the test host: more games, game variables and data files, string
 * and number helpers, music volume, the letter-spacing effect and gizmos. Files are written into
 * persistentDataPath or the host's Resources folder so that each lookup source can be hit in turn.
 * The spacing tests feed hand-made meshes with six vertices per character.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>More games, game variables and data files, helpers, letter spacing, editor gizmos.</summary>
public class HelperTests : Play
{
	[Fact]
	public void TheMoreGamesButtonShowsThePreviewAndOpensTheService()
	{
		Menu(0.05f);
		Image image = Get<Image>("MoreGamesButton");
		Assert.Null(image.sprite);
		Host.Run(0.1f);
		Assert.Equal("MoreGamesPreview", image.sprite.name);
		Assert.True(Logged("More games on launch"));
		image.sprite = null;
		Get<MGTextureUpdater>("MoreGamesButton").ShowMoreGames();
		Assert.True(Logged("More games shown"));
		Assert.NotNull(image.sprite);
	}

	static void Variables()
	{
		// Every value is stored as a string, including one that is not a number and one that is
		// empty.
		File.WriteAllText(Path.Combine(Application.persistentDataPath, "game_variables.json"), "{\"lives\":\"5\",\"speed\":\"2.5\",\"bad\":\"x1\",\"empty\":\"\"}");
	}

	[Fact]
	public void GameVariablesComeFromTheKit()
	{
		Variables();
		Assert.Equal(5, Globals.GetGameVariableValueInt("lives", 3));
		Assert.Equal(2.5f, Globals.GetGameVariableValueFloat("speed", 1));
		System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;
		// Under de-DE '.' is a group separator, so culture-bound parsing would read 25; expecting
		// 2.5 requires culture-independent reading. The culture is restored before the assert, so
		// a failure cannot leave it changed.
		System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
		float commaLocale = Globals.GetGameVariableValueFloat("speed", 1);
		System.Globalization.CultureInfo.CurrentCulture = culture;
		Assert.Equal(2.5f, commaLocale);
	}

	[Fact]
	public void AMissingEmptyOrBadVariableKeepsTheDefault()
	{
		Assert.Equal(3, Globals.GetGameVariableValueInt("lives", 3));
		Variables();
		foreach (string name in new[] { "bad", "empty", "missing" })
		{
			Assert.Equal(3, Globals.GetGameVariableValueInt(name, 3));
			Assert.Equal(1.5f, Globals.GetGameVariableValueFloat(name, 1.5f));
		}
		Assert.Equal(3, Globals.GetGameVariableValueInt("speed", 3));
	}

	[Fact]
	public void FileDataComesFromTheKitThenTheAndroidThenTheSharedResources()
	{
		Assert.Null(Globals.GetFileData("probe.json"));
		string[] asked = Host.ResourcesAsked.ToArray();
		// With no file anywhere, both Resources.Load paths are recorded, the Android one first.
		// The .json extension is dropped, as Resources.Load expects.
		Assert.Equal(2, asked.Length);
		Assert.EndsWith("cdn_files_android/probe", asked[0]);
		Assert.EndsWith("cdn_files/probe", asked[1]);
		try
		{
			foreach (string path in asked)
				Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(Host.ResourcesFolder, path)));
			// Each write adds a source above the last, so the results show the order:
			// persistentDataPath, then the Android folder, then the shared one.
			File.WriteAllText(Path.Combine(Host.ResourcesFolder, asked[1] + ".json"), "shared");
			Assert.Equal("shared", Globals.GetFileData("probe.json"));
			File.WriteAllText(Path.Combine(Host.ResourcesFolder, asked[0] + ".json"), "android");
			Assert.Equal("android", Globals.GetFileData("probe.json"));
			File.WriteAllText(Path.Combine(Application.persistentDataPath, "probe.json"), "kit");
			Assert.Equal("kit", Globals.GetFileData("probe.json"));
		}
		finally
		{
			// Runs even when an assertion fails, and recursively removes the folder named by the
			// first segment of the first asked path.
			Directory.Delete(Path.Combine(Host.ResourcesFolder, asked[0].Split('/')[0]), true);
		}
	}

	[Fact]
	public void HelpersSplitConvertCountStarsSetTheMusicAndKeepTheObjective()
	{
		// With true, the items are lower-cased, trimmed and kept when empty, so "A, ,B C " gives
		// a, an empty item and "b c". Without the flag, "A ,B" is trimmed but keeps its case.
		Assert.Equal(new[] { "a", "", "b c" }, Globals.Split("A, ,B C ", ',', true));
		Assert.Equal(new[] { "A", "B" }, Globals.Split("A ,B", ','));
		Assert.Equal(12, Globals.ConvertToInt("12"));
		Assert.Equal(0, Globals.ConvertToInt("x"));
		Assert.True(Logged("Error: Value is not integer"));
		PlayerPrefs.SetInt("Level.001.StarsCount", 2);
		PlayerPrefs.SetInt("Level.999.StarsCount", 3);
		PlayerPrefs.SetInt("Level.1000.StarsCount", 5);
		Assert.Equal(5, Globals.GetTotalStarCount());
		Globals.TodaysObjectiveAchieved = 4;
		Assert.Equal(4, PlayerPrefs.GetInt("TodaysObjectiveAchieved"));
		Menu(0.1f);
		Globals.SetVolumZero();
		Assert.Equal(0, Get<AudioSource>("Music").volume);
		Globals.SetVolumFull();
		Assert.Equal(1, Get<AudioSource>("Music").volume);
		Find("Music").SetActive(false);
		Globals.SetVolumZero();
		Assert.Equal(1, Get<AudioSource>("Music").volume);
	}

	static LetterSpacing Spacing(TextAnchor alignment)
	{
		Host.LoadLevel(0);
		Text text = Get<Text>("Name");
		text.text = "ab\ncd";
		text.fontSize = 20;
		text.alignment = alignment;
		return Find("Name").GetComponent<LetterSpacing>();
	}

	/// <summary>
	/// Takes the last vertex of each six, one reading per character; 30 vertices make five
	/// characters: a, b, the line break, c and d.
	/// </summary>
	static float[] Xs(Mesh mesh) { return mesh.vertices.Where((v, i) => i % 6 == 5).Select(v => v.x).ToArray(); }

	[Fact]
	public void LetterSpacingMovesEachGlyphByItsPlaceInTheLine()
	{
		LetterSpacing spacing = Spacing(TextAnchor.UpperLeft);
		spacing.spacing = 10;
		// Setting the same value twice must dirty the text only once.
		spacing.spacing = 10;
		Assert.Equal(1, Host.Dirtied(Get<Text>("Name")));
		Mesh mesh = new Mesh { vertices = new Vector3[30] };
		spacing.ModifyMesh(mesh);
		// Upper-left: spacing 10 at size 20 moves the second character of each line by 2 and the
		// first by 0, and the line break stays at 0.
		Assert.Equal(new[] { 0f, 2f, 0f, 0f, 2f }, Xs(mesh));
		spacing.enabled = false;
		spacing.ModifyMesh(mesh);
		Assert.Equal(new[] { 0f, 2f, 0f, 0f, 2f }, Xs(mesh));
	}

	[Fact]
	public void ACentredTwoLineTextSpreadsAroundEachLineCentre()
	{
		LetterSpacing spacing = Spacing(TextAnchor.MiddleCenter);
		spacing.spacing = 10;
		VertexHelper vh = new VertexHelper(new Mesh { vertices = new Vector3[30] });
		spacing.ModifyMesh(vh);
		List<UIVertex> verts = new List<UIVertex>();
		vh.GetUIVertexStream(verts);
		// Centred: each line's two characters move to -1 and 1 around the line centre and the
		// break stays at 0. Each value repeats for all six vertices of its character.
		Assert.Equal(new[] { -1f, 1f, 0f, -1f, 1f }.SelectMany(x => Enumerable.Repeat(x, 6)), verts.Select(v => v.position.x));
	}

	[Fact]
	public void GizmosOutlineTheCameraCollidersAndTheStartZone()
	{
		Menu(0.1f);
		IList<string> drawn = Host.DrawGizmos();
		Assert.Contains("cube (0.0, 0.0, -10.0) (12.5, 20.0, 0.0) RGBA(0.000, 1.000, 1.000, 1.000)", drawn);
		Assert.Contains("cube (0.0, 9.0, 0.0) (14.0, 2.0, 0.0) RGBA(0.000, 0.000, 1.000, 1.000)", drawn);
		Assert.Contains("sphere (0.0, -4.0, 0.0) 0.6 RGBA(1.000, 0.000, 0.000, 1.000)", drawn);
		Assert.Contains("sphere (0.0, -7.0, 10.0) 2 RGBA(0.000, 1.000, 1.000, 1.000)", drawn);
	}
}
