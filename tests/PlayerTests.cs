/*
 * Drives a Host through text lines, as a user of example/Host.cs would, and checks the player's
 * lean, jumps, falls, scoring, restart and camera afterwards. Each test builds its scene in the
 * field initializer, and some make a fresh Host per case because a fall ends the run. Button
 * releases come from a following line that lacks the button, since the host marks a button up on
 * the first frame that no longer holds it. PlayerPrefs and timeScale are engine statics, so values
 * saved in one scene remain visible after a reload.
 */
using UnityEngine;
using Xunit;

// One class: the engine's static state is never shared at once.
public class PlayerTests {
	Host host = new Host();
	PlayerScript player => host.player;
	Vector3 lean => player.transform.rotation.eulerAngles;
	
	[Fact]
	public void KeysLeanRunSidewaysAndScrollBothGrounds() {
		host.Line("20 Vertical=1 Horizontal=1");
		Assert.True(lean.x > 0 && lean.z < 0);
		Assert.Equal(-lean.z, player.rigidbody.velocity.x, 4);
		Assert.Equal(lean.x * -2, player.groundTextureScript.moveSpeed, 4);
		Assert.Equal(lean.x * -2, player.groundTextureScript2.moveSpeed, 4);
	}
	
	[Fact]
	public void ReleasedJumpFollowsTheChargeAndGroundEndsIt() {
		// The expected vertical speed is 15 × 0.01 × frames: 10 frames give 1.5 and 60 give 9.
		foreach (var (frames, level) in new[] { (10, 1), (30, 2), (60, 3) }) {
			host.Line(frames + " Jump");
			// A line without Jump makes frame 0 see the button up, which releases the charged
			// jump.
			host.Line("1");
			Assert.Equal(level, player.animator.GetInteger("jump"));
			Assert.True(player.animator.GetBool("jumping"));
			Assert.Equal(15 * 0.01f * frames, player.rigidbody.velocity.y, 3);
			Assert.Equal(level == 3 ? "highJump" : null, player.audio.clip?.name);
			// Landing on the ground tag must clear jumping before the next case charges again.
			host.Line("1 hit=Ground");
			Assert.False(player.animator.GetBool("jumping"));
		}
	}
	
	[Fact]
	public void OverchargingTumbles() {
		host.Line("99 Jump");
		Assert.False(player.fall);
		// The second line still holds Jump, so the charge continues to 102 frames rather than
		// restarting.
		host.Line("3 Jump");
		Assert.True(player.fall);
	}
	
	[Fact]
	public void FallsPastTheLeanLimits() {
		foreach (var (keys, limit) in new[] { ("Vertical=1", 70f), ("Vertical=-1", 30f), ("Horizontal=-1", 70f) }) {
			host = new Host();
			while (!player.fall) host.Line("1 " + keys);
			Assert.InRange(Mathf.Abs(lean.x + lean.z), limit - 1, limit);
		}
	}
	
	[Fact]
	public void FallIsARagdollThatScoresTheDistanceRun() {
		float run = 0;
		for (var frame = 0; frame < 560; frame++) {
			host.Line("1 Vertical=1");
			// Mirrors the ground's own per-frame distance step, using the frame's deltaTime, which
			// is still set after Line returns.
			run -= player.groundTextureScript.moveSpeed * Time.deltaTime;
		}
		var ground = player.groundTextureScript;
		Assert.Equal(run, ground.distance, 2);
		// Offset and distance integrate the same step with opposite signs from zero.
		Assert.Equal(-ground.distance, ground.renderer.material.mainTextureOffset.y, 2);
		Assert.InRange(player.groundTextureScript2.moveSpeed, -0.5f, 0);
		Assert.True(player.fall && !player.animator.enabled && player.mesh.transform.parent == null && !player.joints[2].isKinematic);
		Assert.False(player.distanceText.renderer.enabled || player.JumpText.renderer.enabled);
		Assert.Equal("Distance: " + Mathf.Round(ground.distance), player.scoreText.text);
		Assert.Equal(Mathf.Round(ground.distance), PlayerPrefs.GetFloat("HighScore"));
		Assert.True(player.SepiaStuff.enabled && player.cameraScript.fallen && player.VignStuff.intensity == 7);
		// 0.006 is the normal 0.02 fixed step times the 0.3 time scale.
		Assert.Equal((0.3f, 0.006f), (Time.timeScale, Time.fixedDeltaTime));
	}
	
	[Fact]
	public void RestartsOnceTheCountdownEndsAndShowsTheSavedHighScore() {
		host.Line("100 Vertical=1");
		host.Line("1 hit=Obsticle");
		host.Line("1 Jump");
		Assert.Equal(1, host.loads);
		// The restart happens inside this line; loads shows that Load ran a second time.
		host.Line("500");
		Assert.Equal(2, host.loads);
		var best = PlayerPrefs.GetFloat("HighScore");
		Assert.True(best > 0);
		// PlayerPrefs survive Load, so the new scene shows the score saved by the first run.
		host.Line("1 hit=Obsticle");
		Assert.Equal("HighScore: " + best, player.highscoreText.text);
	}
	
	[Fact]
	public void SideWallSendsTheSidewaysLeanAwayDoubledAndKeepsTheForwardLean() {
		foreach (var keys in new[] { "Horizontal=1", "Horizontal=-1" }) {
			host = new Host();
			host.Line("20 Vertical=1 " + keys);
			var towardWall = player.leanVectorVelocity.z;
			var forward = lean.x;
			Assert.True(player.transform.position.x * towardWall < 0);
			host.Line("1 hit=SideWall");
			// The sideways lean velocity must flip sign and double, with only float slack.
			Assert.InRange(player.leanVectorVelocity.z / towardWall, -2.01f, -2);
			Assert.InRange(lean.x - forward, 0, 0.2f);
		}
	}
	
	[Fact]
	public void SwipingUpLeansForwardOverTheKeys() {
		// Swipe clamps each frame's finger movement to 1, so every 5-unit step reads as a full
		// upward swipe that outweighs the backward key.
		for (var y = 0; y < 100; y += 5) host.Line("1 touch=100," + y + " Vertical=-1");
		Assert.True(lean.x > 0);
	}
	
	[Fact]
	public void LongTapJumpsByHowLongItWasHeld() {
		foreach (var (frames, level) in new[] { (10, 1), (60, 3) }) {
			// The finger stays still, so the time held adds up each frame after the first; the
			// next line lifts it.
			host.Line(frames + " touch=100,100");
			host.Line("1");
			Assert.Equal(level, player.animator.GetInteger("jump"));
			host.Line("1 hit=Ground");
		}
	}
	
	[Fact]
	public void CameraDampsIntoSlowMotionOnlyAfterTheFall() {
		var camera = player.cameraScript.camera;
		host.Line("50 Vertical=1");
		Assert.Equal(75, camera.fieldOfView);
		host.Line("1 hit=Obsticle");
		// With rate 2/0.5 = 4 and 380 frames of 0.006 s (about 2.3 s), the 15-degree gap shrinks
		// below 0.1.
		host.Line("380");
		Assert.InRange(camera.fieldOfView, 59.9f, 60.1f);
	}
}
