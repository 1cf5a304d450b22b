using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the engine afresh on an empty save folder, with the host's scenes registered.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected readonly string dataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));

	protected GameTest()
	{
		Restart();
	}

	/// <summary>As if the program were started again on the same save folder.</summary>
	protected void Restart()
	{
		Engine.Reset();
		GameState.Fresh();
		Application.SetPersistentDataPath(dataPath);
		Scenes.Register();
	}

	/// <summary>A new game as character creation hands it on, run until its intro is over and it is saved.</summary>
	protected static void NewGame()
	{
		CharacterStartSettings.SetCharacter("Mira", true);
		PersistenceManager.creatingNewGame = true;
		Load("mainscene");
		RunUntil(() => !AnimationSequencePlayer.IsPlayingAnimation && PersistenceManager.currentProfile != null);
		Run(1);
	}

	/// <summary>Thirst with the given part to do next: the parts before it finished, those after it not started.</summary>
	protected static Quest ThirstAtPart(int partId)
	{
		var thirst = Singleton<QuestManager>.Instance.GetQuest(QuestId.Thirst);
		foreach (var part in thirst.GetQuestSegments().SelectMany(g => g.parts))
		{
			part.SetQuestStatus(part.Id < partId ? QuestStatus.Finished : part.Id == partId ? QuestStatus.Active : QuestStatus.NotStarted);
		}
		return thirst;
	}

	/// <summary>The player put where the named object stands, and the interact button pressed there.</summary>
	protected static void InteractAt(string name)
	{
		GameObject.Find("Player").transform.position = GameObject.Find(name).transform.position;
		Run(0.5f);
		Program.Tap("InteractButton OnPress false");
	}

	/// <summary>The current profile's save file.</summary>
	protected string SaveFile { get { return Path.Combine(dataPath, "ES2", PersistenceManager.currentProfile + ".es"); } }

	/// <summary>What the run prints.</summary>
	protected static string Logged(Action run)
	{
		var printed = new StringWriter();
		var console = Console.Out;
		Console.SetOut(printed);
		try
		{
			run();
		}
		finally
		{
			Console.SetOut(console);
		}
		return printed.ToString();
	}

	/// <summary>A tap as the host delivers it, and a moment for the game to answer.</summary>
	protected static void Tap(string line) { Program.Tap(line); Run(0.1f); }

	protected static void Load(string scene)
	{
		SceneManager.LoadScene(scene);
		Engine.Frame(0.02f);
	}

	/// <summary>Runs frames of 0.02 s until the condition holds; fails after the given seconds of game time.</summary>
	protected static void RunUntil(Func<bool> done, float seconds = 120f)
	{
		for (float t = 0; !done(); t += 0.02f)
		{
			if (t > seconds) throw new TimeoutException();
			Engine.Frame(0.02f);
		}
	}

	protected static void Run(float seconds) { float end = Time.time + seconds; RunUntil(() => Time.time >= end, seconds + 1); }

	public void Dispose()
	{
		Engine.Reset();
		try { Directory.Delete(dataPath, true); } catch (IOException) { }
	}
}
