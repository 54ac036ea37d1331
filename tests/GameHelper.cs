// Starts the game as the example does, on a fresh scene, save folder and static state, and plays
// rounds through the example's commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public static class GameHelper
{
	public static string Save;
	static Dictionary<FieldInfo, object> initial;


	/// <summary>A new process's state: the game's statics as first loaded.</summary>
	public static void Start (Dictionary<string, string> saved = null, string[] promo = null, string save = null, string installed = null)
	{
		if (initial == null)
			initial = typeof(GameLogic).Assembly.GetTypes ().Where (t => !t.Name.StartsWith ("<"))
				.SelectMany (t => t.GetFields (BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				.Where (f => !f.IsLiteral && !f.IsInitOnly).ToDictionary (f => f, f => f.GetValue (null));
		foreach (KeyValuePair<FieldInfo, object> field in initial)
			field.Key.SetValue (null, field.Value);
		AndroidJavaObject.installedPackages.Clear ();
		if (installed != null)
			AndroidJavaObject.installedPackages.Add (installed);
		Heyzap.HZAdUnit.watchedToEnd = true;
		UnityEngine.Random.InitState (7);
		Save = save ?? Path.Combine (Path.GetTempPath (), "game-tests", Guid.NewGuid ().ToString ("N"));
		if (saved != null) {
			Directory.CreateDirectory (Save);
			File.WriteAllText (Path.Combine (Save, "PlayerPrefs.json"), JsonSerializer.Serialize (saved));
		}
		Program.Start (Save, promo);
	}

	public static NGUI_Manager UI { get { return NGUI_Manager._instance; } }

	/// <summary>Holds just long enough for the bridge to end at x.</summary>
	public static string HoldTo (float x)
	{
		int frames = (int)Math.Round ((x - Block.ActiveBlock.ropContainer.position.x) / 0.075f);
		return Program.Do ("hold " + (frames / 60.0).ToString ("R", CultureInfo.InvariantCulture));
	}

	public static float NextEdge { get { return Block.NextBlock.colBound.bounds.min.x + 0.1f; } }
	public static float NextHotspot { get { return (Block.NextBlock.hotspot.bounds.min.x + Block.NextBlock.hotspot.bounds.max.x) / 2; } }

	/// <summary>Starts a run and drops the hero with a short bridge.</summary>
	public static void PlayAndFall ()
	{
		Program.Do ("play");
		Program.Do ("hold 0.1");
	}
}
