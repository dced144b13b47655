/*
 * Builds small scenes by hand, from bare GameObjects or the Levels helpers, drives them with Wait
 * and Host.Step frames, SendMessage calls and Host.Tap taps, and checks positions, counts,
 * colours, states and the log. Screen.height is put back in a finally block and the static
 * Messenger tables are cleared first, since both outlive one test.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>The scene behaviours, on objects built as a scene would, run by frames and messages.</summary>
public class BehavioursTests : Fixture
{
	/// <summary>A MainScript that records the pointer messages InterfaceHandler forwards.</summary>
	public class PointerReceiver : MonoBehaviour
	{
		public List<string> Received = new List<string>();

		void OnPointerDown(GameObject sender) { Received.Add("down " + sender.name); }

		void OnPointerClick(GameObject sender) { Received.Add("click " + sender.name); }
	}

	/// <summary>
	/// A new root object with that name at a world position, holding one new component of type T,
	/// which is returned.
	/// </summary>
	private static T Add<T>(string name, Vector3 position) where T : Component
	{
		GameObject go = new GameObject(name);
		go.transform.position = position;
		return go.AddComponent<T>();
	}

	/// <summary>
	/// Passes when actual is within tolerance of expected, ends included: with the default 0.02,
	/// Near(1, 1.01f) passes and Near(1, 1.03f) fails.
	/// </summary>
	private static void Near(float expected, float actual, float tolerance = 0.02f)
	{
		Assert.InRange(actual, expected - tolerance, expected + tolerance);
	}

	/// <summary>
	/// Size is set after AddComponent because a BoxCollider takes its centre and size from a
	/// renderer already on the object when attached; this replaces that size.
	/// </summary>
	private static BoxCollider Box(GameObject go, Vector3 size, bool trigger = false)
	{
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = size;
		box.isTrigger = trigger;
		return box;
	}

	[Fact]
	public void MoversFollowTheirPaths()
	{
		SCMove line = Add<SCMove>("Bird", new Vector3(1, 1, 0));
		line.a = 30; line.v = 2; line.r = 0; line.w = 0; line.TTL = -1;
		SCMoveStopGo stopGo = Add<SCMoveStopGo>("Cloud", Vector3.zero);
		stopGo.directionInDegrees = 90; stopGo.acceleration = 2;
		Move wave = Add<Move>("Fish", Vector3.zero);
		wave.moveToTheRight = false; wave.angle = 30; wave.amplitude = 0; wave.curveSpeed = 2 * Mathf.PI;
		Train train = Add<Train>("Train", Vector3.zero);
		train.gameObject.AddComponent<Rigidbody>();

		Wait(1f);

		// Bird goes 2 units a second at 30 degrees from (1, 1): after one second it is at about
		// (2.73, 2), facing 30 degrees.
		Near(1 + 2 * Mathf.Cos(30 * Mathf.Deg2Rad), line.transform.position.x);
		Near(1 + 2 * Mathf.Sin(30 * Mathf.Deg2Rad), line.transform.position.y);
		Near(30, line.transform.eulerAngles.z, 0.1f);
		// Cloud has had no Go, so it must not have moved; Assert.Equal uses the exact
		// Vector3.Equals.
		Assert.Equal(Vector3.zero, stopGo.transform.position);
		Near(-1, wave.transform.position.x);
		Near(0.5f, wave.transform.position.y);
		// Velocity -5 and position -2.5 after one second fit a steady push of 5 units a second
		// squared from rest, as 5 × 1 × 1 / 2 = 2.5.
		Near(-5, train.rigidbody.velocity.x, 0.15f);
		Near(-2.5f, train.transform.position.x, 0.1f);

		stopGo.SendMessage("Go");
		Wait(1f);
		// One unit a second plus an extra speed growing by 2 a second: about 1 + 2 / 2.
		Near(2.03f, stopGo.transform.position.y);
		// After Stop the position must hold at 2.03 half a second later.
		stopGo.SendMessage("Stop");
		Wait(0.5f);
		Near(2.03f, stopGo.transform.position.y);
	}

	[Fact]
	public void MoversDieAfterTheirTimeOrOnATriggerAndTheColliderDestroysWhatEnters()
	{
		// Expiring lives 0.5 seconds: alive at 0.4, gone at 0.6.
		SCMove expiring = Add<SCMove>("Expiring", new Vector3(0, 20, 0));
		expiring.TTL = 0.5f;
		Box(new GameObject("Wall"), new Vector3(1, 10, 1), true).transform.position = new Vector3(3, 0, 0);
		SCCollider sink = Add<SCCollider>("Sink", new Vector3(-3, 0, 0));
		Box(sink.gameObject, Vector3.one, true);

		SCMove line = Add<SCMove>("Bird", new Vector3(0, 3, 0));
		line.a = 0; line.v = 2; line.r = 0; line.TTL = -1;
		SCMoveStopGo stopGo = Add<SCMoveStopGo>("Cloud", Vector3.zero);
		stopGo.speed = 2;
		stopGo.SendMessage("Go");
		Move wave = Add<Move>("Fish", new Vector3(0, -3, 0));
		wave.moveSpeed = 2; wave.amplitude = 0; wave.curveSpeed = 2 * Mathf.PI;
		Train train = Add<Train>("Train", new Vector3(-1, 0, 0));
		train.gameObject.AddComponent<Rigidbody>();
		Component[] movers = { line, stopGo, wave, train };
		// The movers' boxes are not triggers, and Physics.Simulate pairs colliders on different
		// objects only when one is a trigger, so mover contacts count only with Wall or Sink.
		foreach (Component mover in movers) Box(mover.gameObject, Vector3.one);

		Wait(0.4f);
		// Destroyed GameObjects convert to false through Object's bool operator, so these asserts
		// test whether each still lives.
		Assert.True(expiring.gameObject);
		Assert.All(movers, mover => Assert.True(mover.gameObject));
		Wait(0.2f);
		Assert.False(expiring.gameObject);

		// By 2.1 seconds all four movers must be gone, while Wall and Sink stay.
		Wait(1.5f);
		Assert.All(movers, mover => Assert.False(mover.gameObject));
		Assert.True(sink.gameObject);
		Assert.True(GameObject.Find("Wall"));
	}

	[Fact]
	public void SpawnersCopyTheirPrefabsWithTheSetValues()
	{
		GameObject fish = Levels.Prefab("Fish");
		fish.AddComponent<Uni2DSprite>();
		GameObject cloud = Levels.Prefab("Cloud");
		cloud.AddComponent<SCMoveStopGo>();

		SCSpawner school = Add<SCSpawner>("School", new Vector3(2, 3, 5));
		school.transform.localScale = new Vector3(0.5f, 0.5f, 1);
		school.instance = fish;
		school.UsesSCMoveScript = true;
		school.RandomA = true;
		school.W = new[] { 0.5f };
		school.V = new[] { 1f, 2f };
		school.Scale = new[] { 2f };
		school.setColor = true;
		school.colors = new[] { Color.red, Color.black };
		SCSpawner sky = Add<SCSpawner>("Sky", Vector3.zero);
		sky.instances = new[] { cloud };
		sky.Payload = "Go";
		SCSpawnerOld old = Add<SCSpawnerOld>("Old", Vector3.zero);
		old.owner = new GameObject("Owner");
		old.owner.transform.position = new Vector3(0, 4, 0);
		old.instance = Levels.Prefab("Ball");
		old.instance.AddComponent<Move>();
		old.UsesMoveScript = true;

		// Three spawn paths: SpawnN with a count, Spawn with a payload message, and the older
		// spawner's lower-case spawn.
		school.SendMessage("SpawnN", 3);
		sky.SendMessage("Spawn");
		old.SendMessage("spawn");
		Host.Step(Player.Frame);

		List<SCMove> fishes = Host.LiveComponents().OfType<SCMove>().ToList();
		Assert.Equal(3, fishes.Count);
		// RandomA is set, so the three angles must differ.
		Assert.Equal(3, fishes.Select(m => m.a).Distinct().Count());
		foreach (SCMove m in fishes)
		{
			Assert.Equal("Fish(Clone)", m.name);
			// Each copy stands at the spawner, 0.01 nearer along z, with scale 1 although the
			// spawner is half size and Scale holds 2.
			Assert.Equal(new Vector3(2, 3, 5 - 0.01f), m.transform.position);
			Assert.Equal(new Vector3(1, 1, 1), m.transform.localScale);
			Assert.InRange(m.a, 0, 360);
			Assert.InRange(m.v, 1, 2);
			Assert.Equal(0.5f, m.w);
			Assert.Equal(30, m.TTL);
			Assert.Contains(m.GetComponent<Uni2DSprite>().VertexColor, school.colors);
		}

		SCMoveStopGo spawnedCloud = Host.LiveComponents().OfType<SCMoveStopGo>().Single();
		// The Payload "Go" has reached the copied Cloud, so it is not paused.
		Assert.False(spawnedCloud.paused);

		Move ball = Host.LiveComponents().OfType<Move>().Single();
		// With the seeded Random: an angle, a drop below the owner and a scale that an untouched copy can't have.
		Near(27.88f, ball.angle);
		Near(2.575f, ball.transform.position.y, 0.001f);
		Near(1.051f, ball.transform.localScale.x, 0.001f);

		// A second frame spawns nothing more: still three SCMove copies.
		Host.Step(Player.Frame);
		Assert.Equal(3, Host.LiveComponents().OfType<SCMove>().Count());
	}

	[Fact]
	public void RotatorRampsItsSpeedUpAndDown()
	{
		SCRotator wheel = Add<SCRotator>("Wheel", Vector3.zero);
		wheel.AccelerationTime = 1;
		wheel.DecelerationTime = 1;
		Func<float> angle = () => wheel.transform.eulerAngles.z;

		Wait(0.5f);
		Assert.Equal(0, angle());

		wheel.SendMessage("start");
		Wait(1.5f);
		float before = angle();
		// The turn is wrapped into 0..360: from 350 to 20 degrees gives (20 - 350 + 360) % 360 =
		// 30.
		Wait(1f);
		// 5 turns a minute are 30 degrees a second.
		Near(30, (angle() - before + 360) % 360, 0.1f);

		wheel.SendMessage("stop");
		Wait(1.5f);
		before = angle();
		Wait(1f);
		// After stop and its one-second ramp down, the angle must not change at all.
		Assert.Equal(before, angle());
	}

	[Fact]
	public void RandomizerSendsItsEventToTheNamedFsmAfterARandomWait()
	{
		Host.BeginLoad();
		GameObject eye = new GameObject("Eye");
		PlayMakerFSM other = eye.AddComponent<PlayMakerFSM>();
		// Both FSMs on the Eye share states and the blink transition; only the one named Blink
		// must react.
		PlayMakerFSM blink = eye.AddComponent<PlayMakerFSM>();
		foreach (PlayMakerFSM fsm in new[] { other, blink })
		{
			fsm.StartState = "open";
			fsm.AddTransition("open", "blink", "closed");
		}
		blink.FsmName = "Blink";
		SCRandomizer randomizer = Add<SCRandomizer>("Randomizer", Vector3.zero);
		randomizer.targetObject = eye;
		randomizer.fsmName = "Blink";
		randomizer.eventName = "blink";
		randomizer.minValue = 1;
		randomizer.maxValue = 2;
		Host.EndLoad();

		// 0.9 seconds is below the shortest wait of 1, and 2.2 seconds in all is past the longest
		// of 2.
		Wait(0.9f);
		Assert.Equal("open", blink.ActiveStateName);
		Wait(1.3f);
		Assert.Equal("closed", blink.ActiveStateName);
		Assert.Equal("open", other.ActiveStateName);
	}

	[Fact]
	public void SpriteAnimatorParticlesAndShowChildrenAnswerTheirMessages()
	{
		Uni2DSprite sprite = Add<Uni2DSprite>("Sprite", Vector3.zero);
		sprite.spriteAnimation.AddClip("walk", 4);
		sprite.gameObject.AddComponent<SCSpriteAnimator>();
		// Sends a message, runs one frame and reads the frame of the 4-frame walk clip.
		Func<string, int> frameAfter = message =>
		{
			sprite.SendMessage(message);
			Host.Step(Player.Frame);
			return sprite.spriteAnimation.FrameIndex;
		};
		// Previous from frame 0 wraps to 3; Next from 3 wraps to 0.
		Assert.Equal(3, frameAfter("Previous"));
		Assert.Equal(0, frameAfter("Next"));
		Assert.Equal(1, frameAfter("Next"));
		Assert.Equal(0, frameAfter("Reset"));
		Assert.InRange(frameAfter("Rand"), 0, 3);
		// On an object without a sprite animation, Rand changes nothing.
		Add<SCSpriteAnimator>("Still", Vector3.zero).SendMessage("Rand");
		Host.Step(Player.Frame);

		ParticleSystem particles = Add<ParticleSystem>("Sparks", Vector3.zero);
		particles.gameObject.AddComponent<SCParticleSystem>();
		particles.SendMessage("Play");
		Assert.True(particles.isPlaying);
		particles.SendMessage("Pause");
		Assert.True(particles.isPaused);
		particles.SendMessage("Stop");
		Assert.False(particles.isPlaying || particles.isPaused);

		ShowChildren parent = Add<ShowChildren>("Stars", Vector3.zero);
		Levels.Obj("Group", parent.transform);
		GameObject star = Levels.Sprite("Star", Vector3.zero, 1, 1, parent.transform);
		Levels.Quad(Levels.Obj("Glow", parent.transform), 1, 1);
		Func<bool> shown = () => star.renderer.enabled && star.collider.enabled && parent.transform.Find("Glow").renderer.enabled;
		Func<bool> hidden = () => !star.renderer.enabled && !star.collider.enabled && !parent.transform.Find("Glow").renderer.enabled;
		parent.SendMessage("Flip");
		Assert.True(hidden());
		parent.SendMessage("Flip");
		Assert.True(shown());
		parent.SendMessage("Hide");
		Assert.True(hidden());
		parent.SendMessage("Show");
		Assert.True(shown());
	}

	[Fact]
	public void SizeScalesGuiElementsToTheScreenHeight()
	{
		GUITexture texture = Levels.Gui("Button", 100, 200, 64, 128);
		GUIText text = Levels.Text("Label", 40, 80);
		text.fontSize = 32;
		// Screen.height is static, so finally puts it back to 800 even if Set throws.
		Screen.height = 600;
		try
		{
			SCSize.Set(new[] { texture.gameObject, text.gameObject, null });
		}
		finally
		{
			Screen.height = 800;
		}

		// 600 / 768 of each size and place.
		Assert.Equal(new Rect(78.125f, 156.25f, 50, 100), texture.pixelInset);
		// 32 * 600 / 768 = 25; the offset (40, 80) becomes (31.25, 62.5).
		Assert.Equal(25, text.fontSize);
		Assert.Equal(new Vector2(31.25f, 62.5f), text.pixelOffset);
		// The null entry at index 2 must be reported in the log.
		Assert.Contains("object at index 2", Host.Log);
	}

	[Fact]
	public void ButtonDispatcherDispatchesClickForATapOverItsTexture()
	{
		GUITexture texture = Levels.Gui("Button", -64, -32, 128, 64);
		texture.transform.position = new Vector3(0.75f, 0.25f, 0);
		ButtonDispatcher button = texture.gameObject.AddComponent<ButtonDispatcher>();
		List<object> clicks = new List<object>();
		button.addEventListener("click", e => clicks.Add(e.data));

		// Over the texture (x 896 to 1024, y 168 to 232 from the bottom), then at its mirror from the top.
		Host.Tap(new Vector2(1020, 230), Player.Frame);
		Assert.Equal(new object[] { "hello" }, clicks);
		// 800 - 230 = 570: this tap would hit only if y were read from the top, so the list must
		// still hold one click.
		Host.Tap(new Vector2(1020, 570), Player.Frame);
		Assert.Equal(new object[] { "hello" }, clicks);
	}

	[Fact]
	public void InterfaceHandlerForwardsPointerEventsToMainScript()
	{
		Levels.MainCamera();
		new GameObject("EventSystem").AddComponent<EventSystem>();
		PointerReceiver main = new GameObject("MainScript").AddComponent<PointerReceiver>();
		GameObject card = Levels.Sprite("Card", new Vector3(2, 1, 0), 2, 2);
		card.AddComponent<InterfaceHandler>();
		Host.Step(Player.Frame);

		Rect rect = Host.ScreenRect(card).Value;
		Host.Tap(new Vector2(rect.x + rect.width / 2, rect.y + rect.height / 2), Player.Frame);
		// A tap at (10, 10), away from the card, must add nothing to the recorded down and click.
		Host.Tap(new Vector2(10, 10), Player.Frame);

		Assert.Equal(new[] { "down Card", "click Card" }, main.Received);
	}

	[Fact]
	public void MessengerHelperOutlivesALevelAndCleansTheMessengerWhenDisabled()
	{
		// The Messenger tables are static, so they are emptied before the test fills them.
		Messenger.eventTable.Clear();
		Messenger.permanentMessages.Clear();
		MessengerHelper helper = new GameObject("MessengerHelper").AddComponent<MessengerHelper>();
		Messenger.eventTable["level event"] = (Action)(() => { });
		Messenger.eventTable["kept event"] = (Action)(() => { });
		Messenger.permanentMessages.Add("kept event");
		Host.LevelBuilder = level => { };

		// Across the load of Next the helper survives and both events remain.
		Host.LoadLevelNow("Next");
		Assert.True(helper);
		Assert.Equal(2, Messenger.eventTable.Count);

		// Disabling the helper leaves only the event listed in permanentMessages.
		helper.gameObject.SetActive(false);
		Assert.Equal(new[] { "kept event" }, Messenger.eventTable.Keys);
	}

	[Fact]
	public void InputFieldFadeFadesItsColoursToTransparent()
	{
		InputField field = Add<InputField>("Name", Vector3.zero);
		InputFieldFade fade = field.gameObject.AddComponent<InputFieldFade>();
		Host.Step(Player.Frame);

		// A one-second fade: halfway both alphas are near 0.5, and after 1.1 seconds normalColor
		// is white with alpha 0.
		fade.StartFadeOut(1f);
		Wait(0.5f);
		Near(0.5f, field.colors.normalColor.a, 0.05f);
		Near(0.5f, field.colors.highlightedColor.a, 0.05f);
		Wait(0.6f);
		Assert.Equal(new Color(1, 1, 1, 0), field.colors.normalColor);
		Assert.Equal(0, field.colors.highlightedColor.a);
	}
}
