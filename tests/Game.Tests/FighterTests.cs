/*
 * Drives a fighter through each of its behaviours with DemoScene commands: button presses on
 * Buttons, animation events and state callbacks sent straight to Player or Enemy, frame steps and
 * contacts. Each test then checks position, scale, velocity, gravity, animator state or
 * parameters, spawned effects and sounds. Helpers build a scene with its first frame already
 * stepped, count spawned effects by name prefix, and read the player's animator integers. Running
 * moves 0.1 units a frame, with Time.deltaTime at 0.02, and most of the position checks trace that
 * figure.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The fighter's jobs, each from its start: a button press, an animation event, a frame step or a contact.</summary>
public class FighterTests
{
    internal static DemoScene StartScene()
    {
        var scene = new DemoScene();
        // One frame is stepped so that every script has had its first frame. ExampleTests checks
        // that a press made after this step is taken.
        scene.Run("frames 1");
        return scene;
    }

    internal static int Effects(DemoScene scene, string name)
    {
        // Clones carry a (Clone) suffix, so names are matched by prefix, and only direct children
        // of the effect container are counted.
        return scene.gameScreen.EffectTransform.Cast<Transform>().Count(t => t.gameObject.name.StartsWith(name));
    }

    static int Count(DemoScene scene, string parameter)
    {
        return scene.player._animator.GetInteger(parameter);
    }

    [Fact]
    public void RunRightThenLeftMovesFacesAndCountsTheDistance()
    {
        DemoScene s = StartScene();
        s.Run("Buttons SetPressRunRight");
        s.Run("frames 50");
        // -2 + 50 × 0.1 = 3, facing right.
        Assert.Equal(3f, s.player.transform.position.x, 3);
        Assert.Equal(1f, s.player.transform.localScale.x);
        s.Run("Buttons SetReleaseRun");
        s.Run("frames 10");
        // Releasing stops the run at once, so ten more frames leave x at 3.
        Assert.Equal(3f, s.player.transform.position.x, 3);
        s.Run("Buttons SetPressRunLeft");
        // The run state's callback takes the held direction.
        s.Run("Player MM_SetStartSkill RUN");
        s.Run("frames 50");
        s.Run("Buttons SetReleaseRun");
        s.Run("frames 10");
        Assert.Equal(-2f, s.player.transform.position.x, 3);
        Assert.Equal(-1f, s.player.transform.localScale.x);
        // The HP bar is counter-flipped, so it reads the same whichever way the body faces.
        Assert.Equal(1f, s.player.transform.localScale.x * s.player.hpGroup.transform.localScale.x);
        // 10 = 5 right plus 5 left: the distance adds the length of each leg, so running back does
        // not cancel it.
        Assert.Equal(10f, s.gameScreen.quangDuongDiChuyen, 3);
    }

    [Fact]
    public void JumpAndAirJumpRefuseSkillsUntilLandingWhichPlaysTheFallOnce()
    {
        DemoScene s = StartScene();
        s.Run("Buttons SetPressJump");
        s.Run("frames 10");
        Assert.True(s.player.transform.position.y > 2);
        s.Run("Buttons SetPressJump");
        // The second press, made in the air, sets the vertical speed to minJumpVelocity.
        Assert.Equal(s.player.minJumpVelocity, s.player.velocity.y);
        foreach (string skill in new[] { "SKILL_Q", "SKILL_W", "SKILL_E", "SKILL_R", "SKILL_F" })
        {
            // R points are topped up before each press, so R's refusal comes from the jump and not
            // from a lack of charge.
            s.Run("Buttons AddPoint_R 20");
            s.Run("Buttons SetPressSkill " + skill);
            Assert.Equal(MMPlayer_Animation.Player_Animator.ANIMATOR_JUMP, s.player.animtorState);
        }
        s.Run("frames 150");
        // After landing the body rests at y 1, with its bottom on the ground's top at 0. The fall
        // effect and the fallDown sound appear exactly once.
        Assert.Equal(1f, s.player.transform.position.y, 3);
        Assert.Equal(1, Effects(s, "FallDownEffect"));
        Assert.Equal(new[] { "fallDown" }, s.audio.played.Select(c => c.name));
        // The test sends the idle callback itself before Q is accepted again.
        s.Run("Player setIdleState");
        s.Run("Buttons SetPressSkill SKILL_Q");
        Assert.Equal(MMPlayer_Animation.Player_Animator.ANIMATOR_ATTACK_Q, s.player.animtorState);
    }

    [Fact]
    public void GroundAComboQueuesOneStepAtATimeThenLaunchesHangsAndDives()
    {
        DemoScene s = StartScene();
        s.Run("Buttons SetPressA");
        // The second press only waits. The count moves one step per SKILL_A start, so repeated
        // presses cannot skip ahead.
        s.Run("Buttons SetPressA");
        Assert.Equal(1, Count(s, "countAttack_A"));
        for (int step = 1; step <= 6; step++)
        {
            s.Run("Player MM_SetStartSkill SKILL_A_" + step);
            s.Run("Buttons SetPressA");
            s.Run("Buttons SetPressA");
            Assert.Equal(step + 1, Count(s, "countAttack_A"));
        }
        s.Run("frames 5");
        // Five frames after the last press the player has risen above y 2.
        Assert.True(s.player.transform.position.y > 2);
        s.Run("Player MM_SetStartSkill SKILL_A_7");
        // A7's start hangs the player with zero gravity. Its second part dives at -30 and spawns
        // one air effect, which Find reaches through its (Clone) name and Finish_Animation
        // removes.
        Assert.Equal(0f, s.player.gravity);
        s.Run("Player setAttackA7_2_Start");
        Assert.Equal(-30f, s.player.velocity.y);
        Assert.Equal(1, Effects(s, "T_1007_airA7"));
        s.Run("T_1007_airA7 Finish_Animation");
        Assert.Equal(0, Effects(s, "T_1007_airA7"));
    }

    [Fact]
    public void AirAComboDividesGravityThenRestoresIt()
    {
        DemoScene s = StartScene();
        float gravity = s.player.gravity;
        s.Run("Buttons SetPressJump");
        s.Run("frames 5");
        s.Run("Buttons SetPressA");
        Assert.Equal(MMPlayer_Animation.Player_Animator.ANIMATOR_ATTACK_JUMP, s.player.animtorState);
        s.Run("Player MM_SetStartSkill SKILL_JUMP_A1");
        s.Run("Player MM_SetStartSkill SKILL_JUMP_A2");
        s.Run("Player MM_SetStartSkill SKILL_JUMP_A3");
        // After the first three air steps, gravity is 1/400 of its starting value. A4 restores it,
        // and so does A5 after a fresh A1.
        Assert.Equal(gravity / 400, s.player.gravity, 4);
        s.Run("Player MM_SetStartSkill SKILL_JUMP_A4");
        Assert.Equal(gravity, s.player.gravity);
        s.Run("Player MM_SetStartSkill SKILL_JUMP_A1");
        s.Run("Player MM_SetStartSkill SKILL_JUMP_A5");
        Assert.Equal(gravity, s.player.gravity);
    }

    [Fact]
    public void QWAndECombosCountToTheirMaximumAndResetAndECoolsDown()
    {
        DemoScene s = StartScene();
        s.Run("Buttons SetPressSkill SKILL_Q");
        s.Run("Buttons SetPressSkill SKILL_Q");
        s.Run("Player setIdleState");
        // A press from another state starts the combo anew.
        s.Run("Buttons SetPressSkill SKILL_Q");
        Assert.Equal(1, Count(s, "countAttack_Q"));
        for (int i = 0; i < 4; i++)
        {
            s.Run("Buttons SetPressSkill SKILL_Q");
        }
        // Five presses since the fresh start still leave 4. As pressed here, the counts stop at 4
        // for Q, 2 for W and 3 for E, and the last step's start resets each one to 0.
        Assert.Equal(4, Count(s, "countAttack_Q"));
        s.Run("Player MM_SetStartSkill SKILL_Q_4");
        Assert.Equal(0, Count(s, "countAttack_Q"));

        s.Run("Player setIdleState");
        for (int i = 0; i < 3; i++)
        {
            s.Run("Buttons SetPressSkill SKILL_W");
        }
        Assert.Equal(2, Count(s, "countAttack_W"));
        s.Run("Player MM_SetStartSkill SKILL_W_3");
        Assert.Equal(0, Count(s, "countAttack_W"));

        s.Run("Player setIdleState");
        for (int i = 0; i < 4; i++)
        {
            s.Run("Buttons SetPressSkill SKILL_E");
        }
        Assert.Equal(3, Count(s, "countAttack_E"));
        s.Run("Player MM_SetStartSkill SKILL_E_4");
        // Right after E4 starts, E is cooling down and a press gives 0. 260 frames × 0.02 = 5.2
        // seconds later, a press counts 1 again.
        s.Run("Buttons SetPressSkill SKILL_E");
        Assert.Equal(0, Count(s, "countAttack_E"));
        s.Run("frames 260");
        s.Run("Buttons SetPressSkill SKILL_E");
        Assert.Equal(1, Count(s, "countAttack_E"));
    }

    [Fact]
    public void RFiresWhenChargedAndItsBulletsWaitFlyAndLand()
    {
        DemoScene s = StartScene();
        s.Run("Buttons SetPressSkill SKILL_R");
        // With no R points the press is ignored.
        Assert.Equal(MMPlayer_Animation.Player_Animator.ANIMATOR_IDLE, s.player.animtorState);
        s.Run("Buttons AddPoint_R 30");
        // point_R stops at 20 even after adding 30, and firing R empties it.
        Assert.Equal(20, ButtonController.Instance.point_R);
        s.Run("Buttons SetPressSkill SKILL_R");
        Assert.Equal(MMPlayer_Animation.Player_Animator.ANIMATOR_ATTACK_R, s.player.animtorState);
        Assert.Equal(0, ButtonController.Instance.point_R);

        // One event spawns 50 bullet clones under the effect container. Each stays hidden, with
        // its collider off, until its turn.
        s.Run("Player setAttack_R_Bullet_start");
        KungfuPlayer_1007_Bullet[] bullets = s.gameScreen.EffectTransform.Cast<Transform>().Select(t => t.GetComponent<KungfuPlayer_1007_Bullet>()).ToArray();
        Assert.Equal(50, bullets.Length);
        Assert.All(bullets, b => Assert.False(b.GetComponent<BoxCollider2D>().enabled || b.obj_role.gameObject.activeSelf));
        Vector3 start = bullets[0].transform.position;
        s.Run("frames 4");
        Assert.True(bullets[0].obj_role.gameObject.activeSelf);
        // By frame 4 the first bullet shows and has moved right and down, while the last still
        // waits, so the bullets start in turn.
        Assert.True(bullets[0].transform.position.x > start.x && bullets[0].transform.position.y < start.y);
        Assert.False(bullets[49].obj_role.gameObject.activeSelf);
        s.Run("frames 200");
        // After 200 more frames every bullet is gone, and each one has left a hit effect.
        Assert.Equal(0, Effects(s, "Bullet"));
        Assert.Equal(50, Effects(s, "HitEffect"));
    }

    [Fact]
    public void AnEnemysBulletsAreEnemyAttacksAndFlyItsWay()
    {
        DemoScene s = StartScene();
        s.Run("Enemy setAttack_R_Bullet_start");
        Transform bullet = s.gameScreen.EffectTransform.Cast<Transform>().First();
        // Enemy bullets carry the enemy's attack tag and fly left, because the enemy is flipped.
        Assert.Equal("AttackEnemy", bullet.tag);
        Assert.Equal(21, bullet.gameObject.layer);
        float x = bullet.position.x;
        s.Run("frames 4");
        Assert.True(bullet.position.x < x);
    }

    [Fact]
    public void FDashesAtFifteenTimesRunSpeedUntilReset()
    {
        DemoScene s = StartScene();
        // F is refused while skills are disabled for jumping and accepted once they are enabled
        // again.
        s.Run("Buttons SetDisableSkill_Jumping");
        s.Run("Buttons SetPressSkill SKILL_F");
        Assert.Equal(MMPlayer_Animation.Player_Animator.ANIMATOR_IDLE, s.player.animtorState);
        s.Run("Buttons SetEnableSkill_Jumping");
        s.Run("Buttons SetPressSkill SKILL_F");
        Assert.Equal(MMPlayer_Animation.Player_Animator.ANIMATOR_ATTACK_F, s.player.animtorState);
        s.Run("Player setAttack_F_setSpeedX");
        s.Run("frames 5");
        // The dash runs at 15 times the run speed: -2 + 15 × 0.1 × 5 = 5.5.
        Assert.Equal(-2f + 15 * 5 * 0.1f, s.player.transform.position.x, 3);
        s.Run("Player setAttack_F_resetSpeedX");
        s.Run("frames 5");
        // After the reset, with no run held, the speed drops back to zero, so x stays at 5.5.
        Assert.Equal(5.5f, s.player.transform.position.x, 3);
    }

    [Fact]
    public void ScreenEffectsAndCameraShakeReachTheScreen()
    {
        DemoScene s = StartScene();
        s.Run("Player SetShowJumpEffect");
        Transform effect = s.gameScreen.EffectTransform.Cast<Transform>().Single();
        Assert.StartsWith("JumpEffect", effect.gameObject.name);
        // The jump effect spawns at ground level, y 0.
        Assert.Equal(0f, effect.position.y, 3);
        s.Run("Player SetShakeCamera");
        // strong is passed as a string argument, and the camera animator ends with both shake and
        // strong set.
        s.Run("Player SetShakeCamera2 strong");
        Assert.True(s.gameScreen.cameraAnimator.GetBool("shake"));
        Assert.True(s.gameScreen.cameraAnimator.GetBool("strong"));
    }

    [Fact]
    public void AButtonClickPlaysItsSoundAndTheLightGetsItsSpeed()
    {
        DemoScene s = StartScene();
        s.Run("click Button");
        Assert.Equal("click", s.audio.played.Single().name);
        // The speed of 2 given to SuperLight in the scene reaches the Light's Animator as its
        // speed float after the first frame.
        Assert.Equal(2f, s.objects["Light"].GetComponent<Animator>().GetFloat("speed"));
    }
}
