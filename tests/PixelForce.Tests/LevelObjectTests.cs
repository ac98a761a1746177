/*
 * Builds level objects at run time beside a started level and drives them through physics,
 * triggers and time steps. Most tests move the player onto a private floor around x = 1000, away
 * from the level's own objects. They place the object with Box inside EngineHost.Build, then step
 * frames or seconds and check the player, the object or the game's statistics. The path tool test
 * runs without a level and calls the generator's methods directly.
 */
using UnityEngine;
using Xunit;

// Issue 26: level objects, each through the Unity messages the engine sends it, with the player of a started level.
public class LevelObjectTests
{
	// A level started from the menu; the player is moved onto a floor of its own, away from the level's objects.
	private static PFPlayerController StartLevelOnFloor()
	{
		Game.Setup();
		Game.Boot();
		Game.SelectLevel();
		Game.StartLevel();
		// The floor is 60 wide, centred at x = 1000 with its top at y = 0, so it spans x 970 to
		// 1030. The player is dropped at 990 and given ten frames to settle.
		EngineHost.Build(() => Box("Floor", new Vector3(1000, -0.5f, 0), new Vector2(60, 1), false));
		PFPlayerController player = PFGameHandler.instance.player;
		player.transform.position = new Vector3(990, 0.5f, 0);
		EngineHost.Step(10);
		return player;
	}

	private static GameObject Box(string name, Vector3 position, Vector2 size, bool trigger)
	{
		GameObject box = new GameObject(name);
		box.layer = LayerMask.NameToLayer("StaticCollision");
		box.transform.position = position;
		BoxCollider2D collider = box.AddComponent<BoxCollider2D>();
		collider.size = size;
		collider.isTrigger = trigger;
		return box;
	}

	[Fact]
	public void TrampolineLaunchesThePlayerHigherThanAJump()
	{
		PFPlayerController player = StartLevelOnFloor();
		EngineHost.Build(() =>
		{
			// The trigger spans y 0 to 1.5 above the box's origin (offset 0.75, height 1.5). The
			// second collider is the solid part handed to the trampoline.
			GameObject box = Box("Trampoline", new Vector3(1000, 0, 0), new Vector2(1, 1.5f), true);
			box.GetComponent<BoxCollider2D>().offset = new Vector2(0, 0.75f);
			box.AddComponent<SpriteRenderer>();
			BoxCollider2D solid = box.AddComponent<BoxCollider2D>();
			solid.offset = new Vector2(0, 0.5f);
			Trampoline trampoline = box.AddComponent<Trampoline>();
			trampoline.solid = solid;
			trampoline.jumpStrength = 20;
		});
		// Dropped from y 3, the player must end below 1.5 after 60 frames, inside the trigger's
		// height.
		player.transform.position = new Vector3(1000, 3, 0);
		EngineHost.Step(60);
		Rigidbody2D body = player.GetComponent<Rigidbody2D>();
		Assert.True(player.transform.position.y < 1.5f, "the player sinks into the trampoline");
		EngineHost.SetAxis("Jump", 1);
		EngineHost.Step(3);
		EngineHost.SetAxis("Jump", 0);
		// The speed right after the jump input must be an ordinary jump, between 3 and 15. The
		// highest speed over the next 20 frames must reach the trampoline's jumpStrength of 20.
		float jumpSpeed = body.velocity.y;
		float topSpeed = 0;
		for (int i = 0; i < 20; i++)
		{
			EngineHost.Step();
			topSpeed = Mathf.Max(topSpeed, body.velocity.y);
		}
		Assert.InRange(jumpSpeed, 3f, 15f);
		Assert.Equal(20f, topSpeed, 2);
	}

	[Fact]
	public void BrokenCageFreesItsHostagesWhoCountAsFreed()
	{
		PFPlayerController player = StartLevelOnFloor();
		Hitpoints cage = null;
		EngineHost.Build(() =>
		{
			GameObject cageObject = Box("Cage", new Vector3(994, 1, 0), new Vector2(2, 2), true);
			cage = cageObject.AddComponent<Hitpoints>();
			cage.hitpoints = 2;
			cageObject.AddComponent<Death>();
			cageObject.AddComponent<HostageCage>();
			for (int i = 0; i < 2; i++)
			{
				GameObject hostage = new GameObject("Hostage");
				hostage.tag = "Hostage";
				hostage.transform.SetParent(cageObject.transform, false);
				hostage.AddComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeRotation;
				hostage.AddComponent<BoxCollider2D>();
				hostage.AddComponent<PFNpcController>();
				hostage.AddComponent<Death>().enabled = false;
				Hostage escape = hostage.AddComponent<Hostage>();
				escape.escapeTime = 1;
				escape.escapeDirection = 1;
			}
		});
		// Two seconds with the cage whole: no hostage may be counted as freed.
		EngineHost.StepSeconds(2);
		Assert.Equal(0, PFGameHandler.instance.statistikObject.HostagesFreed);

		// 2 damage empties the cage's 2 hitpoints. Half a second later both hostages still exist.
		// After another second, past their 1-second escapeTime, both must be gone and counted.
		cage.ApplyDamage(2, player.gameObject);
		EngineHost.StepSeconds(0.5f);
		Assert.Equal(2, Object.FindObjectsOfType<Hostage>().Length);
		EngineHost.StepSeconds(1);
		Assert.Empty(Object.FindObjectsOfType<Hostage>());
		Assert.Equal(2, PFGameHandler.instance.statistikObject.HostagesFreed);
	}

	[Fact]
	public void MinecartCarriesThePlayerToTheFarEndOfItsPath()
	{
		PFPlayerController player = StartLevelOnFloor();
		PathTraveler traveler = null;
		EngineHost.Build(() =>
		{
			GameObject track = new GameObject("Minecart");
			track.transform.position = new Vector3(1000, 0, 0);
			track.AddComponent<AudioSource>();
			traveler = track.AddComponent<PathTraveler>();
			// Expects a PathGenerator to be on the object already after adding PathTraveler. The
			// three nodes at local x 0, 6 and 12 form a hump peaking at y 2.
			track.GetComponent<PathGenerator>().numberOfNodes = 3;
			GameObject path = new GameObject("path");
			path.transform.SetParent(track.transform, false);
			foreach (Vector3 node in new Vector3[] { new Vector3(0, 0.5f, 0), new Vector3(6, 2, 0), new Vector3(12, 0.5f, 0) })
			{
				GameObject nodeObject = new GameObject("node");
				nodeObject.transform.SetParent(path.transform, false);
				nodeObject.transform.localPosition = node;
			}
			// One trigger at each end, at offsets 0 and 12, matching the first and last nodes.
			traveler.leftCollider = track.AddComponent<BoxCollider2D>();
			traveler.rightCollider = track.AddComponent<BoxCollider2D>();
			traveler.leftCollider.isTrigger = traveler.rightCollider.isTrigger = true;
			traveler.leftCollider.offset = new Vector2(0, 0.5f);
			traveler.rightCollider.offset = new Vector2(12, 0.5f);
			traveler.container = EngineHost.Prefab("Container");
			traveler.containerSkin = EngineHost.Prefab("Cart");
			traveler.speed = 6;
			traveler.physicsState = PFCharacterMovement.PHYS_STATE.PHYS_MINECART;
		});
		PFCharacterMovement movement = player.GetComponent<PFCharacterMovement>();
		// Standing at the left end boards the cart: the player is on the path and loses control.
		player.transform.position = new Vector3(1000, 0.5f, 0);
		EngineHost.Step(2);
		Assert.True(movement.isOnPath);
		Assert.False(player.canMove);

		EngineHost.StepSeconds(1);
		// After one second the player must be near the hump's top at y 2.
		Assert.InRange(player.transform.position.y, 1.5f, 2.5f);
		// Three more seconds reach the right end at x 1012. There the player must be released and
		// unparented, able to move again, and the traveler's left flag must be off.
		EngineHost.StepSeconds(3);
		Assert.False(movement.isOnPath);
		Assert.True(player.canMove);
		Assert.Null(player.transform.parent);
		Assert.Equal(1012f, player.transform.position.x, 1);
		Assert.False(traveler.left);
		// Ten more frames at the right end must not board the cart again.
		EngineHost.Step(10);
		Assert.False(movement.isOnPath);
	}

	// The editor's path tool: nodes made from the node prefab, one added, moved, then the track drawn through them
	[Fact]
	public void PathToolDrawsTheTrackThroughTheMovedNodes()
	{
		Game.Setup();
		PathGenerator generator = null;
		EngineHost.Build(() =>
		{
			generator = new GameObject("Track").AddComponent<PathGenerator>();
			generator.numberOfNodes = 2;
			generator.tile = EngineHost.Prefab("TrackTile");
			// The node prefab is set by its serialized field name through the host.
			EngineHost.SetSerializedField(generator, "node", EngineHost.Prefab("Node"));
		});
		EngineHost.Step();
		// Two generated nodes plus one added make three. They are moved to (0,0), (4,1) and (8,0),
		// and the track draws one tile per segment at its midpoint, so the second tile sits at (6,
		// 0.5).
		generator.generateNodes();
		generator.AddNode();
		Transform path = generator.transform.Find("path");
		for (int i = 0; i < 3; i++)
		{
			path.GetChild(i).position = new Vector3(4 * i, i % 2, 0);
		}
		generator.connectPath();
		Transform track = generator.transform.Find("visualPath");
		Assert.Equal(2, track.childCount);
		Assert.Equal(new Vector3(6, 0.5f, 0), track.GetChild(1).position);
	}

	[Fact]
	public void ButtonTriggersItsReceiversOnce()
	{
		PFPlayerController player = StartLevelOnFloor();
		GameObject door = null, rock = null;
		EngineHost.Build(() =>
		{
			door = Box("Door", new Vector3(1010, 1, 0), new Vector2(1, 2), false);
			// The Generator tag makes the door's death count in GeneratorsDestroyed.
			door.tag = "Generator";
			door.AddComponent<Death>();
			door.AddComponent<ReceiverKill>();
			rock = Box("Rock", new Vector3(1012, 5, 0), new Vector2(1, 1), false);
			// The rock hangs frozen until the button's release receiver clears its constraints.
			rock.AddComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeAll;
			rock.AddComponent<ReceiverReleaseRigidbody>();
			GameObject button = Box("Button", new Vector3(994, 0.5f, 0), new Vector2(1, 1), true);
			button.AddComponent<Animator>();
			button.AddComponent<ButtonScript>().targets = new GameObject[] { door, rock };
		});
		EngineHost.Step(2);
		Assert.True(door);
		// Stepping onto the button at x 994 must kill the door, once. It must also free the rock,
		// which falls below 4.5 within half a second.
		player.transform.position = new Vector3(994, 0.5f, 0);
		EngineHost.Step(2);
		Assert.False(door);
		Assert.Equal(1, PFGameHandler.instance.statistikObject.GeneratorsDestroyed);
		Assert.Equal(RigidbodyConstraints2D.None, rock.GetComponent<Rigidbody2D>().constraints);
		EngineHost.StepSeconds(0.5f);
		Assert.True(rock.transform.position.y < 4.5f);
	}

	[Fact]
	public void HiddenAreaCountsOnceAndFallPlatformDropsAfterATouch()
	{
		PFPlayerController player = StartLevelOnFloor();
		Rigidbody2D platform = null;
		EngineHost.Build(() =>
		{
			GameObject hidden = Box("Hidden", new Vector3(994, 0.5f, 0), new Vector2(2, 2), true);
			hidden.AddComponent<SpriteRenderer>();
			hidden.AddComponent<AudioSource>().clip = new AudioClip();
			hidden.AddComponent<Hidden>();
			GameObject fall = Box("FallPlatform", new Vector3(1010, 3, 0), new Vector2(3, 0.5f), false);
			platform = fall.AddComponent<Rigidbody2D>();
			platform.isKinematic = true;
			FallPlatform falling = fall.AddComponent<FallPlatform>();
			falling.secondsTilDrop = 0.5f;
			falling.timeTillDestroy = 2;
		});
		// The player is placed in the hidden area twice over ten frames, yet HiddenFound must
		// still be 1.
		player.transform.position = new Vector3(994, 0.5f, 0);
		EngineHost.Step(5);
		player.transform.position = new Vector3(994, 0.5f, 0);
		EngineHost.Step(5);
		Assert.Equal(1, PFGameHandler.instance.statistikObject.HiddenFound);

		// Untouched for a second, the kinematic platform must stay at y 3.
		EngineHost.StepSeconds(1);
		Assert.Equal(3f, platform.transform.position.y, 2);
		// Standing on it at y 4 starts the 0.5-second drop. The platform is still kinematic at 0.4
		// seconds, falling by 0.9, and destroyed 2.4 seconds after the touch.
		player.transform.position = new Vector3(1010, 4, 0);
		EngineHost.StepSeconds(0.4f);
		Assert.True(platform.isKinematic);
		EngineHost.StepSeconds(0.5f);
		Assert.False(platform.isKinematic);
		Assert.True(platform.transform.position.y < 3f);
		EngineHost.StepSeconds(1.5f);
		Assert.False(platform);
	}
}
