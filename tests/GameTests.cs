/*
 * Plays the game through UnityPlayer and Engine and checks what the scene holds after each step.
 * Every test starts from the first map, sends typed commands with Do, and advances frames with
 * Until or "wait". The lookup properties search the scene again on every read, so they find
 * objects built after a replay. Output captures console text, and Count and Sounds count scene
 * objects by component.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The game as the start runs it: the first scene, then typed commands and frames.
public class GameTests
{
	/// <summary>
	/// xUnit builds a new instance for every test, so each test boots the game from the start.
	/// </summary>
	public GameTests () { UnityPlayer.Boot(); }

	static void Do (params string[] commands) { foreach (string c in commands) UnityPlayer.Command(c); }

	static bool Until (Func<bool> done, float seconds)
	{
		// Checks done before each frame at 60 frames a second. For 5 seconds that is 300 frames
		// and 301 checks, counting the final check after the loop.
		for (int i = 0; i < seconds * 60; i++, Engine.Frame()) if (done()) return true;
		return done();
	}

	/// <summary>
	/// The map is found by its tag on each read, so after "replay" this returns the new map object.
	/// </summary>
	static GameObject Map { get { return GameObject.FindWithTag("Map"); } }
	static GamePlay Score { get { return Map.GetComponent<GamePlay>(); } }
	static Transform Player { get { return GameObject.Find("Player").transform; } }
	/// <summary>
	/// A name such as "B" resolves to the child PlayerPos/PosB of the map.
	/// </summary>
	static Vector3 Spot (string name) { return Map.transform.FindChild("PlayerPos/Pos" + name).position; }
	static Transform Cam { get { return GameObject.Find("Cam").transform; } }
	static Camera Lens { get { return Camera.main; } }
	static bool Shown (string button) { return GameObject.Find("Canvas/Button_" + button) != null; }
	static GameObject Enemy (int n) { return GameObject.Find("Enemy" + n); }
	static Vector3 EnemySpot (int n, string spot) { return GameObject.Find("Box" + n + "/" + spot).transform.position; }
	static int Count<T> () where T : Component { return Engine.Objects.FindAll(g => g.GetComponent<T>() != null).Count; }
	/// <summary>
	/// Counts objects whose AudioSource plays the named clip. A test reads a count of 0 as the
	/// sound having ended.
	/// </summary>
	static int Sounds (string clip) { return Engine.Objects.FindAll(g => g.GetComponent<AudioSource>() != null && g.GetComponent<AudioSource>().clip.name == clip).Count; }
	/// <summary>
	/// Only x is compared: the enemy's x is rounded to a whole number and must equal SpotA's x
	/// exactly.
	/// </summary>
	static bool AtSpotA (int n) { return Mathf.Round(Enemy(n).transform.position.x) == EnemySpot(n, "SpotA").x; }

	static string Output (params string[] commands)
	{
		// Console.Out is swapped for a StringWriter so that text written by the commands can be
		// returned.
		StringWriter output = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(output);
		Do(commands);
		Console.SetOut(console);
		return output.ToString();
	}

	static void WalkToA ()
	{
		Do("right");
		// Fire appears once the walk to A ends. The extra second after that is part of every test
		// that starts at A.
		Assert.True(Until(() => Shown("Fire"), 5));
		Do("wait 1");
	}

	[Fact]
	public void StartBuildsMap1WithPlayerAtBAndEnemiesInCover ()
	{
		Do("wait 0.1");
		Assert.Equal("GamePlay", Map.name);
		Assert.Equal(1, Game_Manage.GameManage.CurrentMapNumber);
		AudioSource bg = GameObject.Find("BgSound_OnPlay").GetComponent<AudioSource>();
		Assert.True(bg.loop && bg.isPlaying && bg.clip.name == "BgSound");
		Assert.Equal(Spot("B"), Player.position);
		Assert.True(Shown("MoveLeft") && Shown("MoveRight") && !Shown("Fire") && !Shown("Zoom"));
		foreach (int n in new[] { 1, 2 }) {
			Assert.Equal(EnemySpot(n, "SpotB"), Enemy(n).transform.position);
			// The rifle is looked up at the end of the right-arm bone chain.
			Assert.NotNull(Enemy(n).transform.FindChild("mixamorig:Hips/mixamorig:Spine/mixamorig:Spine1/mixamorig:Spine2/mixamorig:RightShoulder/mixamorig:RightArm/mixamorig:RightForeArm/mixamorig:RightHand/Rifle"));
			GameObject marker = Engine.Objects.Find(g => g.GetComponent<Triangle>() != null && g.GetComponent<Triangle>().Enemy == Enemy(n));
			// Each enemy's marker sits 8 units straight above it.
			Assert.Equal(Enemy(n).transform.position + Vector3.up * 8, marker.transform.position);
		}
	}

	[Fact]
	public void WalkingToAnEndSpotPutsTheCameraInTheHead ()
	{
		Do("right", "wait 0.1");
		Assert.False(Shown("MoveLeft") || Shown("MoveRight"));
		Assert.True(Until(() => Shown("Fire") && Shown("Zoom"), 5));
		Assert.Equal(Spot("A"), Player.position);
		Assert.True(Player.rotation == Quaternion.identity);
		// Within 0.1 of HeadCam and with the body renderer off, the view is from inside the head.
		Assert.True(Vector3.Distance(Cam.position, Player.FindChild("HeadCam").position) <= 0.1f);
		Assert.False(Player.FindChild("Body").GetComponent<SkinnedMeshRenderer>().enabled);
		Assert.True(Shown("MoveLeft") && !Shown("MoveRight"));

		// Leaving A brings the camera out and hides Fire, Zoom and the scope.
		Do("wait 1", "zoom", "left");
		// The zoom pressed just before leaving must be off as well, shown by Canvas.Swith being
		// false.
		Assert.False(Shown("Fire") || Shown("Zoom") || Map.transform.FindChild("Canvas").GetComponent<Canvas>().Swith);
		Assert.True(Until(() => Shown("MoveLeft") && Shown("MoveRight"), 5));
		Assert.Equal(Spot("B"), Player.position);
		Assert.True(Player.FindChild("Body").GetComponent<SkinnedMeshRenderer>().enabled);
		Assert.True(Cam.position.y > Player.position.y + 4);
	}

	[Fact]
	public void MoveLeftGoesOneSpotAPressAndIgnoresPressesUntilTheWalkEnds ()
	{
		Do("left");
		// The buttons show again a moment before the walk ends.
		Assert.True(Until(() => Shown("MoveLeft"), 5));
		Do("left", "wait 3");
		Assert.Equal(Spot("C"), Player.position);
		Do("left");
		Assert.True(Until(() => Player.position.Equals(Spot("D")) && Shown("Fire"), 5));
		Assert.True(Shown("MoveRight") && !Shown("MoveLeft"));
	}

	[Fact]
	public void ADragTurnsTheCameraAndTheScopeMarkerFollowsTheCrosshair ()
	{
		Do("wait 1");
		Vector3 scope = Map.transform.FindChild("Scope").position;
		// The crosshair is on the wall, which sits right under the map.
		Assert.DoesNotContain("Exception", Output("drag 20 0"));
		// Turn equals pixels times TouchSensMult in radians: 20 × 0.0075 = 0.15 rad, about 8.59
		// degrees.
		Assert.Equal(20 * 0.0075f * Mathf.Rad2Deg, Cam.eulerAngles.y, 2);
		Assert.NotEqual(scope, Map.transform.FindChild("Scope").position);
	}

	[Fact]
	public void DragsThatBeginOnAShownButtonOrRightAfterAShotDoNotTurn ()
	{
		// This drag starts from the extra pair of numbers, 120 and 360, and must leave the yaw at
		// 0.
		Do("wait 1", "drag 100 0 120 360");
		Assert.Equal(0, Cam.eulerAngles.y, 2);
		WalkToA();
		Do("fire", "drag 100 0");
		Assert.Equal(0, Cam.eulerAngles.y, 2);
		Do("wait 1", "drag 100 0");
		// One second after the shot the same drag turns: 100 × 0.0075 = 0.75 rad, about 42.97
		// degrees.
		Assert.Equal(100 * 0.0075f * Mathf.Rad2Deg, Cam.eulerAngles.y, 2);
	}

	[Fact]
	public void AreaScanIsFalseOnlyStrictlyInsideAShownButton ()
	{
		CanvasArea area = Map.transform.FindChild("Canvas").GetComponent<CanvasArea>();
		// (199, 439) lies inside button 0, while (200, 360) lies on its edge, so only the first
		// returns false.
		Assert.False(area.AreaScan(0, new Vector2(199, 439)));
		Assert.True(area.AreaScan(0, new Vector2(200, 360)));
		Assert.True(area.AreaScan(2, new Vector2(1160, 140)));
	}

	[Fact]
	public void ZoomScopesInAndOut ()
	{
		Func<object> scope = () => Tuple.Create(Lens.fieldOfView, Lens.nearClipPlane, Map.GetComponent<SYTATIA_InputController>().TouchSensMult,
			GameObject.Find("Cam/Main Camera/Main Camera").GetComponent<TargetScan>().stun, Map.transform.FindChild("Canvas/Gun_Focus").gameObject.activeSelf);
		WalkToA();
		Do("zoom", "wait 0.5");
		// One degree at the press and one each of the 31 frames since.
		Assert.Equal(8, Lens.fieldOfView);
		Do("wait 0.5");
		// Fully scoped, the field of view is 4, the near plane 20, the sensitivity 0.0007, stun
		// 0.2 and Gun_Focus hidden. The tuple holds these in the order of the scope lambda.
		Assert.Equal(Tuple.Create(4f, 20f, 0.0007f, 0.2f, false), scope());
		Do("zoom", "wait 1");
		// After a second zoom press, every value returns to the unscoped 40, 1, 0.0075, 1 and
		// shown.
		Assert.Equal(Tuple.Create(40f, 1f, 0.0075f, 1f, true), scope());
	}

	[Fact]
	public void FireShootsAlongTheCrosshairIntoTheWallWithRifleThenReloadSound ()
	{
		WalkToA();
		Do("fire");
		GameObject hole = Engine.Objects.Find(g => g.GetComponent<BulletHole>() != null);
		// The hole lands within 0.01 of the scope marker, so the shot follows the crosshair.
		Assert.True(Vector3.Distance(Map.transform.FindChild("Scope").position, hole.transform.position) < 0.01f);
		Assert.Equal(1, Sounds("Rifle"));
		Do("wait 0.7");
		Assert.Equal(0, Sounds("Reload"));
		Do("wait 0.1");
		// Reload starts between 0.7 and 0.8 seconds after the shot.
		Assert.Equal(1, Sounds("Reload"));
		Do("wait 5.3");
		// At 6.1 seconds after the shot, no bullet hole is left.
		Assert.Equal(0, Count<BulletHole>());
	}

	[Fact]
	public void ZoomAndFireIgnorePressesInsideTheirCooldowns ()
	{
		WalkToA();
		Do("zoom", "wait 0.5", "zoom", "wait 0.5");
		// The second press, half a second after the first, is ignored, so the field of view still
		// reaches 4.
		Assert.Equal(4, Lens.fieldOfView);
		// A shot's rifle sound lasts one second.
		Do("fire");
		Assert.Equal(1, Sounds("Rifle"));
		Do("wait 1", "fire");
		// One second after a shot, the press is ignored. Half a second later a press fires, so the
		// cooldown ends between 1 and 1.5 seconds.
		Assert.Equal(0, Sounds("Rifle"));
		Do("wait 0.5", "fire");
		Assert.Equal(1, Sounds("Rifle"));
	}

	[Fact]
	public void AHeadshotKillsAndScoresOnce ()
	{
		WalkToA();
		Assert.True(Until(() => AtSpotA(1), 20));
		int point = Score.MissionPoint, heath = Score.Heath;
		Do("fire", "wait 0.1");
		Assert.Equal(1, Score.Killed);
		Assert.Equal(1, Score.Headshot);
		// A headshot adds 25, less 9 for each heath lost in the meantime. If one hit lands, that
		// is 25 − 9 = +16.
		Assert.Equal(point + 25 - 9 * (heath - Score.Heath), Score.MissionPoint);
		Assert.Equal(1, Sounds("Headshot"));
		Assert.True(Enemy(1).GetComponent<AI_Enemy>().Dead);
		Assert.DoesNotContain(Engine.Objects, g => g.GetComponent<Triangle>() != null && g.GetComponent<Triangle>().Enemy == Enemy(1));
		Assert.NotNull(Enemy(1).transform.FindChild("Blood(Clone)"));
		Vector3 dead = Enemy(1).transform.position;
		Do("wait 4");
		// The blood effect is gone within 4 seconds.
		Assert.Null(Enemy(1).transform.FindChild("Blood(Clone)"));

		// A dead enemy scores nothing more.
		point = Score.MissionPoint;
		heath = Score.Heath;
		Do("fire", "wait 0.1");
		Assert.Equal(1, Score.Killed);
		// Shooting the dead enemy adds blood but neither a kill nor points, and the body does not
		// move.
		Assert.Equal(point - 9 * (heath - Score.Heath), Score.MissionPoint);
		Assert.Equal(dead, Enemy(1).transform.position);
		Assert.NotNull(Enemy(1).transform.FindChild("Blood(Clone)"));
	}

	[Fact]
	public void ABodyShotScoresThirteen ()
	{
		WalkToA();
		Assert.True(Until(() => AtSpotA(1), 20));
		int point = Score.MissionPoint, heath = Score.Heath;
		// Dragging 3 pixels down moves the aim off the head, giving 13 points and no headshot.
		Do("drag 0 -3", "fire", "wait 0.1");
		Assert.Equal(1, Score.Killed);
		Assert.Equal(0, Score.Headshot);
		Assert.Equal(point + 13 - 9 * (heath - Score.Heath), Score.MissionPoint);
	}

	[Fact]
	public void AnEnemyComesOutFiresAtThePlayerAndGoesBack ()
	{
		Vector3 cover = EnemySpot(1, "SpotB");
		// Seen in cover, it still comes out.
		Enemy(1).GetComponent<AI_Enemy>().HideNow();
		// After HideNow, the enemy stays in cover for at least 1.9 seconds and leaves within about
		// 7.1.
		Assert.False(Until(() => !Enemy(1).transform.position.Equals(cover), 1.9f));
		Assert.True(Until(() => !Enemy(1).transform.position.Equals(cover), 5.2f));
		Assert.True(Until(() => AtSpotA(1), 5));
		Func<GameObject> shot = () => Engine.Objects.Find(g => g.GetComponent<Bullet_Particle>() != null && Vector3.Distance(g.transform.position, Enemy(1).transform.position) < 1.5f);
		Assert.False(Until(() => shot() != null, 0.95f));
		// The enemy's shot comes between 0.95 and 1.05 seconds after it reaches SpotA.
		Assert.True(Until(() => shot() != null, 0.1f));
		Assert.True(Sounds("Rifle2") > 0);
		Transform bullet = shot().transform;
		Vector3 target = GameObject.Find("Player/Target").transform.position;
		// The bullet's position, moved forward by its distance to Player/Target, ends within 0.01
		// of that target, so it is aimed at the target.
		Assert.True(Vector3.Distance(bullet.position + bullet.forward * Vector3.Distance(bullet.position, target), target) < 0.01f);
		Assert.True(Until(() => Mathf.Round(Enemy(1).transform.position.x) == cover.x, 5));
	}

	[Fact]
	public void HitsHurtThePlayerUntilDeadThenNothingMovesOrFires ()
	{
		Assert.True(Until(() => Score.Heath < 3, 20));
		Do("wait 0.1");
		// Both enemies may fire in the same frame.
		int hits = 3 - Score.Heath;
		// Each hit removes 34 to 48 HP. With 2 hits, HP lies between 4 and 32.
		Assert.InRange(Player.GetComponent<MaxHP>().HP, 100 - 48 * hits, 100 - 34 * hits);
		// Score starts at 0 and loses 9 for each hit.
		Assert.Equal(-9 * hits, Score.MissionPoint);
		Assert.Equal(hits, Sounds("Blood"));
		Assert.Contains(Engine.Objects, g => g.name.StartsWith("Blood0") && g.transform.parent == Map.transform.FindChild("Canvas"));
		Assert.True(Until(() => Player.GetComponent<Player>().Dead, 60));
		Assert.True(Score.Heath <= 0 && Player.GetComponent<MaxHP>().HP <= 0);
	}

	[Fact]
	public void WhileDeadNoWalkScopeOrShotIsTakenAndEnemiesStop ()
	{
		WalkToA();
		Player.GetComponent<MaxHP>().Out_HP(100);
		// Once the player is dead, the zoom, fire and left presses change nothing.
		Do("wait 1", "zoom", "fire", "left", "wait 3");
		Assert.Equal(40, Lens.fieldOfView);
		Assert.Equal(0, Sounds("Rifle"));
		Assert.Equal(Spot("A"), Player.position);
		Vector3 one = Enemy(1).transform.position, two = Enemy(2).transform.position;
		// Across ten seconds, neither enemy moves.
		Do("wait 10");
		Assert.Equal(one, Enemy(1).transform.position);
		Assert.Equal(two, Enemy(2).transform.position);
	}

	[Fact]
	public void ReplayAndNextBuildTheirMapsAndRateOpensTheStore ()
	{
		GameObject first = Map;
		Do("replay");
		Assert.NotSame(first, Map);
		Assert.Equal(1, Game_Manage.GameManage.CurrentMapNumber);
		// A replayed map does not create BgSound_OnPlay again.
		Assert.Null(GameObject.Find("BgSound_OnPlay"));
		Assert.Equal(2, Count<AI_Enemy>());
		Do("next");
		Assert.Equal(2, Game_Manage.GameManage.CurrentMapNumber);
		Assert.Equal(3, Count<AI_Enemy>());
		// "rate" writes the store address to the console.
		Assert.Contains("market://details?id=com.example.game", Output("rate"));
	}
}
