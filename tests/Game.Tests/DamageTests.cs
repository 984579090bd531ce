/*
 * Checks the damage that each fighter's damage component works out once a skill starts, taking in
 * talents, stored skill levels and caps, along with the shared hit formula in ConfigGame. The
 * scene tests set talents or PlayerPrefs, start a skill or fire bullets through DemoScene
 * commands, and read damageHit, forceHit and skillType from the component. The last test calls the
 * formula directly.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Each damage component as the game joins it: MM_SetStartSkill or a bullet's start hands it the skill.</summary>
public class DamageTests
{
    [Fact]
    public void Fighter1007ScalesSkillsByLevelWithCapsAndTalents()
    {
        var s = new DemoScene();
        // The skill level and the talents are both in place before the first frame and before any
        // skill starts.
        PlayerPrefs.SetInt("1007SkilLevel0", 3);
        s.player.GetComponent<MMInfoTalent>().add_Armor = 7;
        s.player.GetComponent<MMInfoTalent>().add_Attack_A = 4;
        s.Run("frames 1");
        var damage = s.player.GetComponent<MMDamage_1007>();
        // Q: percent 12 capped at 10 and dame 25 capped at 20, times level 3: 100 * 1.2 * 1.3 + 60.
        s.Run("Player MM_SetStartSkill SKILL_Q_1");
        Assert.Equal(216f, damage.damageHit.Damage, 3);
        Assert.Equal(27f, damage.damageHit.Armor);
        Assert.Equal(new Vector2(3, 0), damage.forceHit);
        s.Run("Player MM_SetStartSkill SKILL_Q_4");
        // 268 = 100 × 1.6 × 1.3 + 60, with the same level factor 1.3 and the same added 60 as Q1.
        Assert.Equal(100 * 1.6f * 1.3f + 60, damage.damageHit.Damage, 3);
        s.Run("Player MM_SetStartSkill SKILL_A_6");
        // 154: A6 adds add_Attack_A (4) to 100 × 1.5 and takes no level factor.
        Assert.Equal(100 * 1.5f + 4, damage.damageHit.Damage, 3);
        Assert.Equal(SkillType.SKILL_A_6, damage.skillType);
    }

    [Fact]
    public void AnRBulletCarriesBaseDamageTimesTheRRate()
    {
        DemoScene s = FighterTests.StartScene();
        s.Run("Player setAttack_R_Bullet_start");
        s.Run("frames 4");
        // Bullets wait hidden before they start. The bullet chosen here has its Role shown, so its
        // start has run and set its damage.
        var started = s.gameScreen.EffectTransform.Cast<Transform>().Select(t => t.GetComponent<KungfuPlayer_1007_Bullet>()).First(b => b.obj_role.gameObject.activeSelf);
        Assert.Equal(50f, started.GetComponent<MMDamage>().damageHit.Damage, 3);
    }

    [Fact]
    public void Fighter1022AddsItsTalentPercentLastAndGivesNothingForUnlistedSkills()
    {
        DemoScene s = FighterTests.StartScene();
        s.enemy.mmInfoTalent.add_Phan_Tram_Damage = 10;
        var damage = s.enemy.GetComponent<MMDamage_1022>();
        s.Run("Enemy MM_SetStartSkill SKILL_E_2");
        // Level 1: (80 * 2 * 1.03 + 12) * 1.1.
        Assert.Equal((80 * 2 * 1.03f + 12) * 1.1f, damage.damageHit.Damage, 3);
        Assert.Equal(new Vector2(6, 0), damage.forceHit);
        s.Run("Enemy MM_SetStartSkill SKILL_A_5");
        // SKILL_A_5 is not among 1022's listed skills, so the damage drops to zero instead of
        // keeping E_2's value.
        Assert.Equal(0f, damage.damageHit.Damage);
    }

    [Fact]
    public void TheProjectileTakesThePlayersSkillAndTalentsOnItsOwnStats()
    {
        DemoScene s = FighterTests.StartScene();
        s.player.mmInfoTalent.add_Attack_A = 7;
        s.player.mmInfoTalent.add_Phan_Tram_Damage = 10;
        s.Run("Player MM_SetStartSkill SKILL_A_2");
        s.Run("on Projectile");
        s.Run("frames 1");
        var damage = s.objects["Projectile"].GetComponent<MMDamage_1022_Bullet>();
        // (80 × 1.1 + 7) × 1.1 = 104.5 goes to damageHit, while the projectile's own base of 80
        // stays in damage.Damage.
        Assert.Equal((80 * 1.1f + 7) * 1.1f, damage.damageHit.Damage, 3);
        Assert.Equal(SkillType.SKILL_A_2, damage.skillType);
        Assert.Equal(80f, damage.damage.Damage);
    }

    [Fact]
    public void ArmorLessBreakReducesACriticalDoublesAndTheResultIsRoundedUp()
    {
        var defend = new ItemDamage(0, 50, 0, 0, 0);
        // Across the first three calls only the third and fourth attack values change: raising the
        // third from 30 to 80 lifts 84 to 100, and 100 in the fourth turns 84 into 167.
        Assert.Equal(84, ConfigGame.GetDamageAttack_Character_Player(SkillType.SKILL_A_1, new ItemDamage(100, 0, 30, 0, 0), defend, null, null).damage);
        Assert.Equal(100, ConfigGame.GetDamageAttack_Character_Player(SkillType.SKILL_A_1, new ItemDamage(100, 0, 80, 0, 0), defend, null, null).damage);
        // 167 rather than 168 shows that the doubling is applied before rounding up, to a value
        // between 83 and 84.
        Assert.Equal(167, ConfigGame.GetDamageAttack_Character_Player(SkillType.SKILL_A_1, new ItemDamage(100, 0, 30, 100, 0), defend, null, null).damage);
        // A fifth defender value of 100 cancels the doubling and brings the result back to 84.
        Assert.Equal(84, ConfigGame.GetDamageAttack_Character_Player(SkillType.SKILL_A_1, new ItemDamage(100, 0, 30, 100, 0), new ItemDamage(0, 50, 0, 0, 100), null, null).damage);
    }
}
