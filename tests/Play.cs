using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The example's Title scene, loaded with a new save folder, and what it printed.
/// Disposing fails the test when an error was printed.</summary>
public sealed class Play : IDisposable
{
	static readonly TextWriter console = Console.Out;
	readonly StringWriter output = new StringWriter();
	public readonly string Folder = Path.Combine(Path.GetTempPath(), "play-" + Guid.NewGuid());

	/// <param name="prefs">Sets PlayerPrefs before the scene loads, as earlier play would leave them.</param>
	public Play(string lang = "en_US.UTF-8", Action prefs = null, bool cmFlag = true)
	{
		Environment.SetEnvironmentVariable("LANG", lang);
		Console.SetOut(output);
		Host.Reset(Folder);
		prefs?.Invoke();
		TitleScene.cmFlag = cmFlag;
		TitleScene.Start();
	}

	public GameManager Manager => Find("GameManager").GetComponent<GameManager>();

	public static GameObject Find(string name) => TitleScene.Find(name);
	public static string Sprite(string name) => Find(name).GetComponent<UISprite>().spriteName;

	/// <summary>What was printed since the last call.</summary>
	public string Printed()
	{
		var text = output.ToString();
		Assert.DoesNotContain("Error", text);
		output.GetStringBuilder().Clear();
		return text;
	}

	public void Tap(string name, string method, string arg = null) => TitleScene.Tap(Find(name), method, arg);
	public GameObject Open(string prefab) => TitleScene.Open(prefab);

	public void Dispose()
	{
		Console.SetOut(console);
		Directory.Delete(Folder, true);
		Printed();
	}
}
