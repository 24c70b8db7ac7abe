using UnityEngine;
using Xunit;

public class MoveAimTests : GameTest
{
	static Touch F(int id, float x, float y, TouchPhase phase)
	{
		return TestLevel.Finger(id, x, y, phase);
	}

	static void Touch(params Touch[] touches)
	{
		Host.SetTouches(touches);
		Host.Step(1);
	}

	[Fact]
	public void SticksMoveTurnAndFireThePlayerAndTheCameraFollowsWithinBounds()
	{
		LevelScene.Level level = TestLevel.Play(null);
		Player player = level.Player;
		level.Hud.OnWeaponButton1();
		Vector3 start = player.transform.position;

		// Left thumb lands left and drags one unit right; right thumb lands right and pushes a quarter unit up.
		Touch(F(1, 300, 300, TouchPhase.Began), F(2, 1000, 360, TouchPhase.Began));
		Touch(F(1, 660, 300, TouchPhase.Moved), F(2, 1000, 450, TouchPhase.Moved));
		Assert.Equal(new Vector2(1, 0), level.Input.MoveDirection);
		Assert.Equal(new Vector2(0, 0.5f), level.Input.ShootDirection);

		Host.SetTouches(F(1, 660, 300, TouchPhase.Stationary), F(2, 1000, 450, TouchPhase.Stationary));
		Host.Step(60);
		Assert.Equal(new Vector2(2, 0), player.CachedRigidBody2D.velocity);
		Assert.Equal(59 * Time.fixedDeltaTime * 2, player.transform.position.x - start.x, 3);
		Assert.Equal(90f, player.transform.rotation.eulerAngles.z, 2);
		// A shot each 0.25 s weapon delay (the counter crosses zero on the 16th frame of 1/60 s).
		Assert.Equal(17, player.Weapons[0].Ammo.CurrentQuanity);

		Touch(F(1, 660, 300, TouchPhase.Ended), F(2, 1000, 450, TouchPhase.Ended));
		Host.Step(1);
		Assert.Equal(Vector2.zero, level.Input.MoveDirection);
		Assert.Equal(Vector2.zero, player.CachedRigidBody2D.velocity);

		// Far outside the level the camera stops where its view meets the bounds (box 60 x 40 at (0, 4)).
		player.transform.position = new Vector3(40, -40, 0);
		Host.Step(900);
		float halfWidth = 5f * 1280 / 720;
		Assert.Equal(30 - 1 - halfWidth, level.MainCamera.transform.position.x, 2);
		Assert.Equal(4 - 20 + 1 + 5, level.MainCamera.transform.position.y, 2);
		Assert.Equal(-10f, level.MainCamera.transform.position.z);
	}

	[Fact]
	public void DynamicStickFollowsItsFingerIgnoresTheDeadZoneAndDragsItsAnchorPastTheTether()
	{
		LevelScene.Level level = TestLevel.Play(null);
		Touch(F(4, 300, 300, TouchPhase.Began));
		Touch(F(4, 305, 300, TouchPhase.Moved));
		Assert.Equal(Vector2.zero, level.Input.MoveDirection);

		// Another finger lands on the same half first in the list: the stick keeps following finger 4.
		Touch(F(5, 100, 100, TouchPhase.Began), F(4, 300, 660, TouchPhase.Moved));
		Assert.Equal(new Vector2(0, 1), level.Input.MoveDirection);
		Assert.Equal(level.DynamicLeft.Thumb.transform.position.y - 0.6f, level.DynamicLeft.Anchor.transform.position.y, 3);
		Assert.Equal(Vector2.zero, level.Input.ShootDirection);

		Touch(F(5, 100, 100, TouchPhase.Stationary), F(4, 300, 660, TouchPhase.Ended));
		Assert.Equal(Vector2.zero, level.Input.MoveDirection);
	}

	[Fact]
	public void FixedSticksCatchOnlyTouchesOnTheirRingAndPushAtOnce()
	{
		PlayerPrefs.SetInt("InputType", (int)Input_Type.FIXED_STICKS);
		LevelScene.Level level = TestLevel.Play(null);
		Assert.True(level.FixedLeft.gameObject.activeSelf);
		Assert.False(level.DynamicLeft.gameObject.activeSelf);

		// The left ring is at screen (208, 180): 0.8 units away is outside radius 0.5 + 0.2.
		Touch(F(1, 496, 180, TouchPhase.Began));
		Assert.Equal(Vector2.zero, level.Input.MoveDirection);

		Touch(F(2, 280, 180, TouchPhase.Began), F(3, 1072, 396, TouchPhase.Began));
		Assert.Equal(0.4f, level.Input.MoveDirection.x, 3);
		Assert.Equal(1f, level.Input.ShootDirection.y, 3);
		Assert.Equal(-1f, level.FixedLeft.Thumb.transform.position.x, 3);

		Touch(F(2, 280, 180, TouchPhase.Ended), F(3, 1072, 396, TouchPhase.Ended));
		Assert.Equal(Vector2.zero, level.Input.MoveDirection);
		Assert.Equal(Vector2.zero, level.Input.ShootDirection);
		Assert.Equal(-1.2f, level.FixedLeft.Thumb.transform.position.x, 3);
	}

	[Fact]
	public void TouchControllerFreesAStickWhenItsFingerLiftsAndTheFireButtonStopsWhenDisabled()
	{
		LevelScene.Level level = TestLevel.Play(null);
		TouchController sticks = new GameObject("Touch").AddComponent<TouchController>();
		sticks.LeftStick = new GameObject("Left").AddComponent<Joystick>();
		sticks.RightStick = new GameObject("Right").AddComponent<Joystick>();
		// Finger 3 alone takes the left stick and lifts; finger 5 then lands on the left and takes it.
		Touch(F(3, 300, 300, TouchPhase.Began));
		Touch(F(3, 300, 300, TouchPhase.Ended));
		Touch(F(5, 100, 100, TouchPhase.Began));
		Assert.Equal(level.MainCamera.ScreenToViewportPoint(new Vector3(100, 100, 0)), sticks.LeftStick.transform.position);

		JoystickButton fire = new GameObject("Fire").AddComponent<JoystickButton>();
		fire.InputController = level.Input;
		level.Input.Shooting = true;
		fire.enabled = false;
		Assert.False(level.Input.Shooting);
	}
}
