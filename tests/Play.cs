using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One start of the program through the player's own scene and commands, on its own data folder,
/// with what it prints kept.
/// </summary>
internal sealed class Play : IDisposable
{
	public readonly string folder;
	private readonly StringWriter output = new StringWriter();
	private readonly TextWriter console = Console.Out;
	private bool bOpen;

	public Play(string folder = null, GameData saved = null)
	{
		this.folder = folder ?? Directory.CreateTempSubdirectory("gamedata").FullName;
		if (saved != null)
			using (FileStream file = File.Create(Path.Combine(this.folder, "gameData.dat"))) new BinaryFormatter().Serialize(file, saved);
		Console.SetOut(output);
		GameScene.Load(this.folder);
	}

	public string Output => output.ToString();

	public GameData Saved
	{
		get
		{
			using (FileStream file = File.OpenRead(Path.Combine(folder, "gameData.dat"))) return (GameData)new BinaryFormatter().Deserialize(file);
		}
	}

	public void Do(params string[] commands)
	{
		foreach (string command in commands)
		{
			Program.Command(command);
			if (command == "down" || command == "up" || command == "tap") bOpen = command == "down";
		}
	}

	public static T Get<T>(string name) where T : class => GameObject.Find(name).GetComponent<T>();
	public static string State(string name) => Get<Animator>(name).currentState;
	public static string Text(string name) => Get<TextMesh>(name).text;
	public static int Total => int.Parse(Text("TotalScore"));
	public static bool Live(string name) => GameObject.Find(name) != null;

	/// <summary>
	/// From the title into a game.
	/// </summary>
	public void Start()
	{
		Do("wait 2.5", "tap");
	}

	/// <summary>
	/// Runs frame by frame until the condition holds, with the mouth open; with bDodge it closes just
	/// before a bomb reaches Chops. False if the time runs out first.
	/// </summary>
	public bool Until(Func<bool> condition, float seconds, bool bDodge = true)
	{
		for (int frame = 0; frame < seconds * Engine.framesPerSecond; frame++)
		{
			if (condition()) return true;
			bool bBomb = bDodge && Engine.objects.Any(o => o.name == "BadItem(Clone)" && Arriving(o.GetComponent<Animator>()));
			if (bBomb == bOpen) Do(bBomb ? "up" : "down");
			else Engine.Frame();
		}
		return condition();
	}

	/// <summary>
	/// Runs frame by frame, touching nothing, until the condition holds.
	/// </summary>
	public static bool WaitFor(Func<bool> condition, float seconds)
	{
		for (int frame = 0; frame < seconds * Engine.framesPerSecond && !condition(); frame++) Engine.Frame();
		return condition();
	}

	private static bool Arriving(Animator curve)
	{
		if (curve == null || !curve.currentState.StartsWith("BadItemCurve")) return false;
		return (1 - curve.GetCurrentAnimatorStateInfo(0).normalizedTime) / curve.speed < 3f / Engine.framesPerSecond;
	}

	/// <summary>
	/// Plays with the mouth held open until the game is over.
	/// </summary>
	public void ToGameOver()
	{
		Assert.True(Until(() => MainCharHandler.bELH, 120, false));
	}

	public void Dispose()
	{
		Console.SetOut(console);
	}
}
