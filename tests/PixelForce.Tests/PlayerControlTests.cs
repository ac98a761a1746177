/*
 * Drives the player through a started level with simulated axes and on-screen button presses, then
 * checks position, velocity, ground contact and physics state. Most tests begin with
 * StartLevelOnFloor, which boots the game, selects and starts a level, builds a floor at x 1000
 * and puts the player on it. Box makes each collider on a named layer, and Press sends a pointer
 * down or up straight to a named IngameButton. Each test sets an axis back to zero once the steps
 * that need it are done.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

// Issue 10: PFCharacterMovement.FixedUpdate driven by PFPlayerController through PFInput (axes and on-screen buttons).
public class PlayerControlTests
{
	// A level started from the menu; the player stands on a floor of its own, away from the level's objects.
	private static PFCharacterMovement StartLevelOnFloor()
	{
		Game.Setup();
		Game.Boot();
		Game.SelectLevel();
		Game.StartLevel();
		// The floor's top is at y 0 (centre -0.5, height 1) and it spans x 960 to 1040, so the
		// player placed at (990, 0.5) stands just above it.
		EngineHost.Build(() => Box("Floor", "StaticCollision", new Vector3(1000, -0.5f, 0), new Vector2(80, 1)));
		PFGameHandler.instance.player.transform.position = new Vector3(990, 0.5f, 0);
		// Ten frames let the player settle onto the floor; the first test relies on isOnGround
		// being true right away.
		EngineHost.Step(10);
		return PFGameHandler.instance.playerMovementComponent;
	}

	private static GameObject Box(string name, string layer, Vector3 position, Vector2 size)
	{
		GameObject box = new GameObject(name);
		box.layer = LayerMask.NameToLayer(layer);
		box.transform.position = position;
		box.AddComponent<BoxCollider2D>().size = size;
		return box;
	}

	private static void Press(string button, bool down)
	{
		// GameObject.Find skips inactive objects, so the named button must be active; its handler
		// is called directly with a fresh PointerEventData, with no raycast involved.
		IngameButton ingameButton = GameObject.Find(button).GetComponent<IngameButton>();
		if (down)
			ingameButton.OnPointerDown(new PointerEventData(EventSystem.current));
		else
			ingameButton.OnPointerUp(new PointerEventData(EventSystem.current));
	}

	[Fact]
	public void HoldingRightRunsAndJumpLeavesTheGroundAndLands()
	{
		PFCharacterMovement movement = StartLevelOnFloor();
		Rigidbody2D body = movement.GetComponent<Rigidbody2D>();
		Assert.True(movement.isOnGround());

		EngineHost.SetAxis("Horizontal", 1);
		EngineHost.StepSeconds(1);
		// From x 990, one second of full right input must carry the player 3 to 7 units, and the
		// velocity must then equal MaxSpeed to two decimals.
		Assert.InRange(movement.transform.position.x, 993f, 997f);
		Assert.Equal(movement.MaxSpeed, body.velocity.x, 2);
		EngineHost.SetAxis("Horizontal", 0);
		EngineHost.StepSeconds(1);
		// With the axis back at zero, one second later the horizontal velocity must be exactly
		// zero, not just small.
		Assert.Equal(0f, body.velocity.x);

		float groundY = movement.transform.position.y;
		EngineHost.SetAxis("Jump", 1);
		// Five frames of held jump must lift the player more than half a unit off the floor; the
		// axis is released before the checks.
		EngineHost.Step(5);
		EngineHost.SetAxis("Jump", 0);
		Assert.False(movement.isOnGround());
		Assert.True(movement.transform.position.y > groundY + 0.5f);
		// 2.5 s is allowed for the fall, after which the player must be grounded at the starting
		// height to two decimals.
		EngineHost.StepSeconds(2.5f);
		Assert.True(movement.isOnGround());
		Assert.Equal(groundY, movement.transform.position.y, 2);
	}

	[Fact]
	public void OnScreenButtonsRunAndJump()
	{
		PFCharacterMovement movement = StartLevelOnFloor();
		Press("buttonLeft", true);
		EngineHost.StepSeconds(1);
		// Holding the left button mirrors the right-axis check: 983 to 987 after one second from x
		// 990, and the controller then faces left.
		Assert.InRange(movement.transform.position.x, 983f, 987f);
		Assert.True(movement.controller.isLeft);
		Press("buttonLeft", false);
		Press("buttonJump", true);
		EngineHost.Step(5);
		Press("buttonJump", false);
		// With the floor top at y 0 and the player starting at 0.5, y above 1 shows the button
		// jump lifted it, and five frames in it is already falling.
		Assert.True(movement.transform.position.y > 1f);
		Assert.Equal(PFCharacterMovement.PHYS_STATE.PHYS_Falling, movement.physicsState);
	}

	[Fact]
	public void LadderWaterAndMovingPlatform()
	{
		PFCharacterMovement movement = StartLevelOnFloor();
		Hitpoints hp = movement.GetComponent<Hitpoints>();
		MovePlatform platform = null;
		EngineHost.Build(() =>
		{
			// The ladder trigger spans x 1009.5 to 1010.5 and the water trigger x 1017 to 1023,
			// both from y 0 to 6, resting on the floor.
			Box("Ladder", "Ladder", new Vector3(1010, 3, 0), new Vector2(1, 6)).GetComponent<BoxCollider2D>().isTrigger = true;
			Box("Water", "Water", new Vector3(1020, 3, 0), new Vector2(6, 6)).GetComponent<BoxCollider2D>().isTrigger = true;
			GameObject moving = Box("Platform", "MovePlatform", new Vector3(990, 10, 0), new Vector2(2, 0.5f));
			moving.AddComponent<Rigidbody2D>();
			platform = moving.AddComponent<MovePlatform>();
			platform.speed = 2;
			platform.endPosition = new Vector2(980, 10);
		});

		// Standing inside the ladder with Jump held for a second, the player must be in the ladder
		// state and above y 4.
		movement.transform.position = new Vector3(1010, 0.5f, 0);
		EngineHost.SetAxis("Jump", 1);
		EngineHost.StepSeconds(1);
		Assert.Equal(PFCharacterMovement.PHYS_STATE.PHYS_Ladder, movement.physicsState);
		Assert.True(movement.transform.position.y > 4f);
		EngineHost.SetAxis("Jump", 0);

		movement.transform.position = new Vector3(1020, 4, 0);
		float hpBefore = hp.hitpoints;
		// With one second of breath, half a second in the water costs nothing, but by two seconds
		// in total the hitpoints must have dropped.
		hp.breathInSeconds = 1f;
		EngineHost.StepSeconds(0.5f);
		Assert.Equal(PFCharacterMovement.PHYS_STATE.PHYS_Water, movement.physicsState);
		Assert.Equal(hpBefore, hp.hitpoints);
		EngineHost.StepSeconds(1.5f);
		Assert.True(hp.hitpoints < hpBefore);

		// Dropped one unit above the platform, ten frames are enough to land on it and take the
		// platform state.
		movement.transform.position = platform.transform.position + new Vector3(0, 1, 0);
		EngineHost.Step(10);
		Assert.Equal(PFCharacterMovement.PHYS_STATE.PHYS_Platform, movement.physicsState);
		float start = platform.transform.position.x;
		float offset = movement.transform.position.x - start;
		EngineHost.StepSeconds(1.5f);
		// At speed 2 for 1.5 s the platform covers 3 units, and the player must keep its offset
		// from the platform within 0.2, so it rides along.
		Assert.Equal(3f, Mathf.Abs(platform.transform.position.x - start), 1);
		Assert.InRange(movement.transform.position.x - platform.transform.position.x - offset, -0.2f, 0.2f);
		Assert.Equal(PFCharacterMovement.PHYS_STATE.PHYS_Platform, movement.physicsState);
	}

	[Fact]
	public void PlayerLevelsRaiseHitpointsSpeedAndJump()
	{
		Game.Setup();
		// The levels are written before Boot, so they are already in the save data when the game
		// boots and the level starts.
		PFSaveData.instance.saveValue("plHealth_0", 2);
		PFSaveData.instance.saveValue("plPhysiq_0", 4);
		Game.Boot();
		Game.SelectLevel();
		Game.StartLevel();
		EngineHost.Step(2);
		PFCharacterMovement movement = PFGameHandler.instance.playerMovementComponent;
		PlayerLevels levels = movement.GetComponent<PlayerLevels>();
		Hitpoints hp = PFGameHandler.instance.playerHP;
		Assert.Equal(2 - levels.startHealth, levels.getRawHealth());
		Assert.Equal(hp.hitpoints, hp.maxHitpoints);
		// Expected values come from the saved physique 4 minus startPhysique; with a startPhysique
		// of 0, for example, MaxSpeed would be 7 and JumpStrength 142.
		Assert.Equal(6f + (4 - levels.startPhysique) / 4f, movement.MaxSpeed);
		Assert.Equal(130f + (4 - levels.startPhysique) * 3f, movement.JumpStrength);
	}

	[Fact]
	public void DeathStopsInputAndTheNextLevelGivesItBackWithItsButtons()
	{
		PFCharacterMovement movement = StartLevelOnFloor();
		// After Kill and one frame, a held Horizontal axis must still give zero forward
		// acceleration because input is disabled.
		movement.GetComponent<Death>().Kill();
		EngineHost.Step();
		EngineHost.SetAxis("Horizontal", 1);
		Assert.False(PFInput.enabled);
		Assert.Equal(0f, PFInput.getInstance().getForwardAcceleration());
		EngineHost.SetAxis("Horizontal", 0);

		Game.CloseLevel();
		Game.SelectLevel();
		Game.StartLevel();
		EngineHost.Step(2);
		Assert.True(PFInput.enabled);
		// Press builds its PointerEventData from EventSystem.current, so the new level's in-game
		// GUI must again carry an EventSystem.
		Assert.NotNull(PFGameHandler.instance.tmpGuiIngameObject.GetComponentInChildren<EventSystem>());
		// The new level has its own player, so the movement component is read again instead of
		// reusing the dead player's.
		movement = PFGameHandler.instance.playerMovementComponent;
		float x = movement.transform.position.x;
		Press("buttonRight", true);
		EngineHost.StepSeconds(0.5f);
		Assert.True(movement.transform.position.x > x + 1f);
	}
}
