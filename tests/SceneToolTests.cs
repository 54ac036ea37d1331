// The background particles and sets, the player's floor effects and the editor tools, through the
// scene the start builds or the game's own public calls.
using System.Linq;
using UnityEngine;
using Xunit;
using static GameHelper;

public class SceneToolTests
{
	/// <summary>
	/// Returns the first particle of the given type among the set's children. First throws if the
	/// set has none of that type.
	/// </summary>
	static ParticleForce Particle (BG_Shapes set, ParticleForce.ParticleType type)
	{
		return set.GetComponentsInChildren<ParticleForce> ().First (p => p.particleType == type);
	}

	[Fact]
	public void BackgroundParticlesTwinkleDriftAndShoot ()
	{
		Start ();
		// Level 0 is the quality that shows the normal sprite particles, so the big particle has a
		// sprite to sample.
		Program.Do ("quality 0");
		ParticleForce cloud = Particle (UI._3d.set1, ParticleForce.ParticleType.Cloud);
		Assert.Empty (cloud.GetComponentsInChildren<UISprite> ());
		UISprite big = Particle (UI._3d.set1, ParticleForce.ParticleType.Big).GetComponent<UISprite> ();
		Transform star = Particle (UI._3d.set1, ParticleForce.ParticleType.FireStar).transform;
		// Reads the big particle's alpha after each of 180 frames. The alpha must dip to between
		// 0.54 and 0.7 and rise to about 1, while the shooting star has moved and turned.
		float[] alphas = Enumerable.Range (0, 180).Select (i => { EngineLoop.Step (); return big.alpha; }).ToArray ();
		Assert.InRange (alphas.Min (), 0.54f, 0.7f);
		Assert.InRange (alphas.Max (), 0.9f, 1.01f);
		Assert.NotEqual (Vector3.zero, star.localPosition);
		Assert.InRange (star.localRotation.eulerAngles.z, 0.01f, 180f);
	}

	[Fact]
	public void BackgroundSetsWrapRoundAsTheyScroll ()
	{
		Start ();
		// Offsets add up: after -30 and then -15, set1 would sit at -45 but reads 35, so it has
		// wrapped forward by 80. Set2 started 40 further along and reads -5 without wrapping.
		UI._3d.set1.PefromOffset (-30);
		UI._3d.set2.PefromOffset (-30);
		Assert.Equal (-30f, UI._3d.set1.transform.localPosition.x, 3);
		UI._3d.set1.PefromOffset (-15);
		UI._3d.set2.PefromOffset (-15);
		Assert.Equal (35f, UI._3d.set1.transform.localPosition.x, 3);
		Assert.Equal (-5f, UI._3d.set2.transform.localPosition.x, 3);
	}

	[Fact]
	public void FloorEffectsMoveTheirTargets ()
	{
		Start ();
		Player player = HoleManager._instance.player;
		// The player's parent slides down to -35 over between 0.7 and 1.5 seconds, and is part
		// way, between -20 and -15, at 0.7.
		player.PlayDownEffect ();
		EngineLoop.Run (0.7f);
		float halfway = player.parentObject.transform.localPosition.y;
		EngineLoop.Run (0.8f);
		Assert.InRange (halfway, -20f, -15f);
		Assert.Equal (-35f, player.parentObject.transform.localPosition.y, 3);

		// From floor 3, the ground tween jumps to -80 at once and reaches -120 within 0.8 seconds,
		// with flooringCubeIndex at -10.
		Player.CurrentFloor = 3;
		player.DowntheFloor ();
		Assert.Equal (-80f, UI.gameplay.grandSetupTween.transform.localPosition.y, 3);
		EngineLoop.Run (0.8f);
		Assert.Equal (-120f, UI.gameplay.grandSetupTween.transform.localPosition.y, 3);
		Assert.Equal (-10, GameData.flooringCubeIndex);
	}

	[Fact]
	public void RingEditorSwapsItsObjectForACopyOfThePrefab ()
	{
		Start ();
		// The parent is offset by 3 on x and the editor sits at 1 within it. The copy must keep
		// the name Ring7 and the world position 3 + 1 = 4 on x, and carry the prefab's 2-unit
		// collider.
		GameObject prefab = new GameObject ("NewRing");
		prefab.AddComponent<Collider> ().size = new Vector3 (2, 2, 2);
		Transform parent = new GameObject ("Rings").transform;
		parent.localPosition = new Vector3 (3, 0, 0);
		RingEditor editor = new GameObject ("Ring7").AddComponent<RingEditor> ();
		editor.transform.SetParent (parent, false);
		editor.transform.localPosition = new Vector3 (1, 2, 0);
		editor.updatedRing = prefab;
		editor.isDo = true;
		EngineLoop.Step ();
		Transform copy = parent.GetComponentsInChildren<Transform> ().Single (t => t != parent);
		Assert.Equal ("Ring7", copy.name);
		Assert.Equal (new Vector3 (4, 2, 0), copy.position);
		Assert.Equal (new Vector3 (2, 2, 2), copy.GetComponent<Collider> ().size);
		// The editor's object is gone after the swap, so it compares equal to null.
		Assert.True (editor == null);
	}

	[Fact]
	public void VertUpdatePaintsEveryVertex ()
	{
		Start ();
		GameObject shape = new GameObject ("Shape");
		// Three vertices with no colours set, so one frame later each vertex must have red 1.
		shape.AddComponent<MeshFilter> ().mesh.vertices = new Vector3[3];
		vertUpdate painter = shape.AddComponent<vertUpdate> ();
		painter.newColor = new Color (1, 0, 0);
		EngineLoop.Step ();
		Assert.Equal (new[] { 1f, 1f, 1f }, shape.GetComponent<MeshFilter> ().mesh.colors.Select (c => c.r));
		// Both names refer to the same array, not a copy.
		Assert.Same (GameData.shapeColors, vertUpdate.shapeColors);
	}
}
