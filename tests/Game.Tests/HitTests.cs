using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>A fighter hit by the other side's attack collider.</summary>
public class HitTests
{
    /// <summary>The enemy stands close enough, facing the player, for its hit box to reach the player's body.</summary>
    static DemoScene CloseScene()
    {
        DemoScene s = FighterTests.StartScene();
        s.enemy.transform.position = new Vector3(0, 1, 0);
        s.Run("Enemy MM_SetStartSkill SKILL_A_1");
        return s;
    }

    static void EnemyStrikes(DemoScene s)
    {
        s.Run("on EnemyHitBox");
        s.Run("frames 1");
        s.Run("off EnemyHitBox");
        s.Run("frames 1");
    }

    [Fact]
    public void AHitTakesHpShowsTheNumberPushesBackAndChargesR()
    {
        DemoScene s = CloseScene();
        s.player.mmInfoTalent.sub_Percent_Damage_Boss = 10;
        s.gameScreen.isShowEffect_Effup_Player = true;
        EnemyStrikes(s);
        Assert.Single(s.gameScreen.EffectTransform.Cast<Transform>(), t => t.GetComponent<Effup_Effup>() != null);
        // 80 against armor 20 - 5: ceil(80 * 100 / 115) = 70; the boss cut of 10% leaves 63.
        Assert.Equal(937, s.player.mmHpPlayer.GetHP());
        Assert.Equal(63, s.gameScreen.EffectTransform.Cast<Transform>().Single(t => t.GetComponent<SubHPEffect>() != null).GetComponent<SubHPEffect>().subHP);
        Assert.Equal(new Vector2(-1, 0), s.player.input);
        Assert.Equal(5, ButtonController.Instance.point_R);

        // From an attack the fighter is hurt but not pushed.
        s.Run("Buttons SetPressA");
        EnemyStrikes(s);
        Assert.Equal(874, s.player.mmHpPlayer.GetHP());
        Assert.Equal(Vector2.zero, s.player.input);
        // The hit numbers and effects remove themselves.
        s.Run("frames 60");
        Assert.Empty(s.gameScreen.EffectTransform);
    }

    [Fact]
    public void ThePlayersDeathShowsLoseAndTheEnemysShowsWin()
    {
        DemoScene s = CloseScene();
        s.Run("Player SubHP 990");
        EnemyStrikes(s);
        Assert.Equal(0, s.player.mmHpPlayer.GetHP());
        Assert.True(s.gameScreen.losePopup.activeSelf);

        s = CloseScene();
        s.enemy.mmInfoTalent.sub_Percent_Damage_Enemy = 50;
        s.Run("Player MM_SetStartSkill SKILL_A_1");
        s.Run("on PlayerHitBox");
        s.Run("frames 1");
        // 100 against armor 10 - 10 is 100; the enemy's cut of 50% leaves 50.
        Assert.Equal(750, s.enemy.mmHpPlayer.GetHP());
        s.Run("off PlayerHitBox");
        s.Run("frames 1");
        s.Run("Enemy SubHP 740");
        s.Run("on PlayerHitBox");
        s.Run("frames 1");
        Assert.Equal(0, s.enemy.mmHpPlayer.GetHP());
        Assert.True(s.gameScreen.winPopup.activeSelf);
        Assert.False(s.gameScreen.losePopup.activeSelf);
    }

    [Fact]
    public void AColliderSwitchedOnHitsAfterItsStartAndAgainWhenSwitchedOffAndOn()
    {
        // The projectile's Start takes the player's skill before its first contact.
        DemoScene s = FighterTests.StartScene();
        s.player.transform.position = new Vector3(2, 1, 0);
        s.Run("Player MM_SetStartSkill SKILL_Q_1");
        s.Run("on Projectile");
        s.Run("frames 1");
        // 80 * 1.1 = 88 against armor 20 - 5: ceil(88 * 100 / 115) = 77.
        Assert.Equal(923, s.player.mmHpPlayer.GetHP());

        // Switched off and on with no frame between, the hit box strikes again.
        s = CloseScene();
        s.Run("on EnemyHitBox");
        s.Run("frames 1");
        s.Run("off EnemyHitBox");
        s.Run("Player setIdleState");
        s.Run("on EnemyHitBox");
        s.Run("frames 1");
        Assert.Equal(860, s.player.mmHpPlayer.GetHP());
    }

    [Fact]
    public void AfterSetIsGodHitsAreIgnoredForTwoSeconds()
    {
        DemoScene s = CloseScene();
        s.Run("Player setIsGod");
        EnemyStrikes(s);
        Assert.Equal(1000, s.player.mmHpPlayer.GetHP());
        s.Run("frames 100");
        EnemyStrikes(s);
        Assert.True(s.player.mmHpPlayer.GetHP() < 1000);
    }
}
