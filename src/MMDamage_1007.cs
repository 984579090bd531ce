/*
 * Computes the damage and knockback force that a character's attacks deal, chosen per skill. Start
 * builds damage_Base from the character's stats, adds talent armor and break armor for players,
 * and derives per-slot upgrade bonuses from saved skill levels. SetDamgeSkillType must run after
 * Start. It picks a damage formula and a force for the given skill, passes them to SetDamage and
 * records the skill. Only the damage value varies by skill; armor, break armor, BaoKich and
 * KhangBaoKich are always copied from damage_Base.
 */
using System; using System.Collections;using UnityEngine;

public class MMDamage_1007 : MMDamage, ISetDamage
{
    [HideInInspector]
    public MMInfoCharacter _mmInfoCharacter;
    public MMInfoTalent _mmInfoTalent;
    /// <summary>
    /// Upgrade multiplier per skill slot, indexed 0 to 3; Q reads slot 0, W reads slot 1 and E
    /// reads slot 2.
    /// </summary>
    float[] skillUpdate_percent = new float[4];
    /// <summary>
    /// Flat upgrade damage per skill slot, indexed the same way as skillUpdate_percent.
    /// </summary>
    float[] skillUpdate_dame = new float[4];

    public void Awake()
    {
        _mmInfoCharacter = GetComponent<MMInfoCharacter>();
        _mmInfoTalent = GetComponent<MMInfoTalent>();
    }

    // Start is called before the first frame update
    void Start()
    {
        damage_Base = new ItemDamage(_mmInfoCharacter.GetDamage(), _mmInfoCharacter.GetArmor(),
             _mmInfoCharacter.GetBreakArmor(), _mmInfoCharacter.GetBaoKich(), _mmInfoCharacter.GetKhangBaoKich());
        Debug.Log("damage_Base.Armor" + damage_Base.Armor);
        if (_mmInfoCharacter.isPlayer)
        {
            float _Add_Armor = _mmInfoTalent.GetAdd_Armor();
            // Talent bonuses are added only for player characters, and only to armor and break
            // armor, not to damage.
            damage_Base.Armor += _Add_Armor;
            float _Add_BreakArmor = _mmInfoTalent.GetAdd_Break_Armor();
            damage_Base.BreakArmor += _Add_BreakArmor;
        }
        Debug.Log("damage.Armor" + damage.Armor);
        // Until a skill is set, damage equals the adjusted base stats.
        damage = new ItemDamage(damage_Base.Damage, damage_Base.Armor,
            damage_Base.BreakArmor, damage_Base.BaoKich, damage_Base.KhangBaoKich);

        CharacterSkillUpdate _CharacterSkillUpdate = Config.GetCharacterSkillUpdate(_mmInfoCharacter.infoCharacter.id);
        for (int i = 0; i < 4; i++)
        {
            // The saved level for slot i is stored under the character id followed by "SkilLevel"
            // and the slot number, and defaults to 1 when nothing is stored.
            int level = PlayerPrefs.GetInt(_mmInfoCharacter.infoCharacter.id + "SkilLevel" + i, 1);
            float _percentMax = _CharacterSkillUpdate.listSkill[i].percentMax;
            float _percent = _CharacterSkillUpdate.listSkill[i].percent;
            // The cap applies to the per-level percent before it is multiplied by the level.
            if (_percent > _percentMax)
            {
                _percent = _percentMax;
            }
            // Converts a percent to a fraction: a percent of 5 at level 3 gives 0.15.
            skillUpdate_percent[i] = (_percent * level) * 0.01f;

            float _dameMax = _CharacterSkillUpdate.listSkill[i].dameMax;
            float _dame = _CharacterSkillUpdate.listSkill[i].dame;
            if (_dame > _dameMax)
            {
                _dame = _dameMax;
            }
            // The flat bonus grows linearly with level; for example, dame 20 at level 2 gives 40.
            skillUpdate_dame[i] = (_dame * level);
        }
        Debug.Log(skillUpdate_percent);
    }

    // Update is called once per frame
    void Update()
    {

    }




    public void SetDamgeSkillType(SkillType _skillType)
    {
        // Basic attacks 1 to 5 share the first rate entry and add the talent's flat attack bonus.
        if (_skillType == SkillType.SKILL_A_1 || _skillType == SkillType.SKILL_A_2 || _skillType == SkillType.SKILL_A_3 || _skillType == SkillType.SKILL_A_4 || _skillType == SkillType.SKILL_A_5)
        {
            float Add_Attack_A = _mmInfoTalent.GetAdd_Attack_A();
            damage = new ItemDamage(damage_Base.Damage * _mmInfoCharacter.infoCharacter.attack_A.rateDamge[0] + Add_Attack_A, damage_Base.Armor,
              damage_Base.BreakArmor, damage_Base.BaoKich, damage_Base.KhangBaoKich);
            force = new Vector2(3f, 0f);
            SetDamage(damage, force);
        }
        else if (_skillType == SkillType.SKILL_A_6)
        {
            float Add_Attack_A = _mmInfoTalent.GetAdd_Attack_A();
            // The sixth basic attack reads rate entry 5, so attack_A.rateDamge needs at least six
            // entries.
            damage = new ItemDamage(damage_Base.Damage * _mmInfoCharacter.infoCharacter.attack_A.rateDamge[5] + Add_Attack_A, damage_Base.Armor,
              damage_Base.BreakArmor, damage_Base.BaoKich, damage_Base.KhangBaoKich);
            force = new Vector2(3f, 0f);
            SetDamage(damage, force);
        }
        else if (_skillType == SkillType.SKILL_Q_1)
        {
            // Q damage scales by slot 0: base 100, rate 1.5, fraction 0.15 and flat 20 give 100 *
            // 1.5 * 1.15 + 20 = 192.5.
            float dame = (damage_Base.Damage * _mmInfoCharacter.infoCharacter.attack_Q.rateDamge[0] * (1f + skillUpdate_percent[0])) + skillUpdate_dame[0];
            damage = new ItemDamage(dame, damage_Base.Armor,
              damage_Base.BreakArmor, damage_Base.BaoKich, damage_Base.KhangBaoKich);
            force = new Vector2(3f, 0f);
            SetDamage(damage, force);
        }
        else if (_skillType == SkillType.SKILL_Q_2)
        {
            float dame = (damage_Base.Damage * _mmInfoCharacter.infoCharacter.attack_Q.rateDamge[1] * (1f + skillUpdate_percent[0])) + skillUpdate_dame[0];
            damage = new ItemDamage(dame, damage_Base.Armor,
              damage_Base.BreakArmor, damage_Base.BaoKich, damage_Base.KhangBaoKich);
            // Q_2 applies no knockback, while Q_3 and Q_4 push harder with an x force of 9.
            force = new Vector2(0f, 0f);
            SetDamage(damage, force);
        }
        else if (_skillType == SkillType.SKILL_Q_3)
        {
            float dame = (damage_Base.Damage * _mmInfoCharacter.infoCharacter.attack_Q.rateDamge[2] * (1f + skillUpdate_percent[0])) + skillUpdate_dame[0];
            damage = new ItemDamage(dame, damage_Base.Armor,
              damage_Base.BreakArmor, damage_Base.BaoKich, damage_Base.KhangBaoKich);
            force = new Vector2(9f, 0f);
            SetDamage(damage, force);
        }
        else if (_skillType == SkillType.SKILL_Q_4)
        {
            float dame = (damage_Base.Damage * _mmInfoCharacter.infoCharacter.attack_Q.rateDamge[3] * (1f + skillUpdate_percent[0])) + skillUpdate_dame[0];
            damage = new ItemDamage(dame, damage_Base.Armor,
              damage_Base.BreakArmor, damage_Base.BaoKich, damage_Base.KhangBaoKich);
            force = new Vector2(9f, 0f);
            SetDamage(damage, force);
        }
        else if (_skillType == SkillType.SKILL_E_1)
        {
            float dame = (damage_Base.Damage * _mmInfoCharacter.infoCharacter.attack_E.rateDamge[0] * (1f + skillUpdate_percent[2])) + skillUpdate_dame[2];
            damage = new ItemDamage(dame, damage_Base.Armor,
              damage_Base.BreakArmor, damage_Base.BaoKich, damage_Base.KhangBaoKich);
            // E uses slot 2 and is the only branch here with a negative x force.
            force = new Vector2(-3f, 0f);
            SetDamage(damage, force);
        }
        else if (_skillType == SkillType.SKILL_W_1)
        {
            // W uses slot 1 and is the only branch here with an upward force component.
            float dame = (damage_Base.Damage * _mmInfoCharacter.infoCharacter.attack_W.rateDamge[0] * (1f + skillUpdate_percent[1])) + skillUpdate_dame[1];
            damage = new ItemDamage(dame, damage_Base.Armor,
              damage_Base.BreakArmor, damage_Base.BaoKich, damage_Base.KhangBaoKich);
            force = new Vector2(2f, 6f);
            SetDamage(damage, force);
        }
        else if (_skillType == SkillType.SKILL_JUMP_A1)
        {
            // Jump attacks scale only by their rate entry, with no talent or upgrade bonus and no
            // force; entries 0 to 4 are read.
            damage = new ItemDamage(damage_Base.Damage * _mmInfoCharacter.infoCharacter.attack_Jump_A.rateDamge[0], damage_Base.Armor,
              damage_Base.BreakArmor, damage_Base.BaoKich, damage_Base.KhangBaoKich);
            force = Vector2.zero;
            SetDamage(damage, force);
        }
        else if (_skillType == SkillType.SKILL_JUMP_A2)
        {
            damage = new ItemDamage(damage_Base.Damage * _mmInfoCharacter.infoCharacter.attack_Jump_A.rateDamge[1], damage_Base.Armor,
              damage_Base.BreakArmor, damage_Base.BaoKich, damage_Base.KhangBaoKich);
            force = Vector2.zero;
            SetDamage(damage, force);
        }
        else if (_skillType == SkillType.SKILL_JUMP_A3)
        {
            damage = new ItemDamage(damage_Base.Damage * _mmInfoCharacter.infoCharacter.attack_Jump_A.rateDamge[2], damage_Base.Armor,
              damage_Base.BreakArmor, damage_Base.BaoKich, damage_Base.KhangBaoKich);
            force = Vector2.zero;
            SetDamage(damage, force);
        }
        else if (_skillType == SkillType.SKILL_JUMP_A4)
        {
            damage = new ItemDamage(damage_Base.Damage * _mmInfoCharacter.infoCharacter.attack_Jump_A.rateDamge[3], damage_Base.Armor,
              damage_Base.BreakArmor, damage_Base.BaoKich, damage_Base.KhangBaoKich);
            force = Vector2.zero;
            SetDamage(damage, force);
        }
        else if (_skillType == SkillType.SKILL_JUMP_A5)
        {
            damage = new ItemDamage(damage_Base.Damage * _mmInfoCharacter.infoCharacter.attack_Jump_A.rateDamge[4], damage_Base.Armor,
              damage_Base.BreakArmor, damage_Base.BaoKich, damage_Base.KhangBaoKich);
            force = Vector2.zero;
            SetDamage(damage, force);
        }
        else if (_skillType == SkillType.SKILL_F_1)
        {
            // F scales only by its rate entry, with no talent or upgrade bonus.
            damage = new ItemDamage(damage_Base.Damage * _mmInfoCharacter.infoCharacter.attack_F.rateDamge[0], damage_Base.Armor,
                damage_Base.BreakArmor, damage_Base.BaoKich, damage_Base.KhangBaoKich);
            Debug.Log(damage_Base.Damage);
            force = new Vector2(2f, 0f);
            SetDamage(damage, force);
        }
        else
        {
            // Any other skill deals the unscaled base damage with no force.
            damage = new ItemDamage(damage_Base.Damage, damage_Base.Armor,
              damage_Base.BreakArmor, damage_Base.BaoKich, damage_Base.KhangBaoKich);
            force = Vector2.zero;
            SetDamage(damage, force);
        }
        // Records the last applied skill in skillType after SetDamage has run.
        this.skillType = _skillType;
    }




}
