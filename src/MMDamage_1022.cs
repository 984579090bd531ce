/*
 * Computes per-skill damage and knockback for a character, applying saved skill upgrades and
 * talent bonuses. Start builds damage_Base, adds talent armor and break armor for players, and
 * fills the per-slot upgrade arrays from saved levels. SetDamgeSkillType then chooses a base
 * formula and a force by skill, applies the talent's percentage damage bonus to the result and
 * passes it to SetDamage. Start has to run first, because every formula reads damage_Base and the
 * upgrade arrays.
 */
using System; using System.Collections;using UnityEngine;

public class MMDamage_1022 : MMDamage, ISetDamage
{
    [HideInInspector]
    public MMInfoCharacter _mmInfoCharacter;
    public MMInfoTalent _mmInfoTalent;

    /// <summary>
    /// Per-slot upgrade fraction: Q reads slot 0, W slot 1, E slot 2 and R slot 3.
    /// </summary>
    float[] skillUpdate_percent = new float[4];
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
            // Only players get talent armor and break armor added.
            damage_Base.Armor += _Add_Armor;
            float _Add_BreakArmor = _mmInfoTalent.GetAdd_Break_Armor();
            damage_Base.BreakArmor += _Add_BreakArmor;
        }
        Debug.Log("damage.Armor" + damage.Armor);
        damage = new ItemDamage(damage_Base.Damage, damage_Base.Armor,
            damage_Base.BreakArmor, damage_Base.BaoKich, damage_Base.KhangBaoKich);

        CharacterSkillUpdate _CharacterSkillUpdate = Config.GetCharacterSkillUpdate(_mmInfoCharacter.infoCharacter.id);
        for (int i = 0; i < 4; i++)
        {
            // The level is saved under the character id plus "SkilLevel" plus the slot number, and
            // defaults to 1 if absent.
            int level = PlayerPrefs.GetInt(_mmInfoCharacter.infoCharacter.id + "SkilLevel" + i, 1);
            float _percentMax = _CharacterSkillUpdate.listSkill[i].percentMax;
            float _percent = _CharacterSkillUpdate.listSkill[i].percent;
            // The per-level percent is capped before it is multiplied by the level; a percent of 4
            // at level 5 yields 0.2.
            if (_percent > _percentMax)
            {
                _percent = _percentMax;
            }
            skillUpdate_percent[i] = (_percent * level) * 0.01f;

            float _dameMax = _CharacterSkillUpdate.listSkill[i].dameMax;
            float _dame = _CharacterSkillUpdate.listSkill[i].dame;
            if (_dame > _dameMax)
            {
                _dame = _dameMax;
            }
            // The flat bonus scales with level; dame 10 at level 3 gives 30.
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
        // Stays 0 for skills with no case, so those deal zero damage even after the percentage
        // bonus.
        float _attack = 0;
        switch (_skillType)
        {
            case SkillType.SKILL_A_1:
                // Basic and jump attacks add the talent's flat attack bonus on top of base damage
                // times their rate entry.
                _attack = (damage_Base.Damage * _mmInfoCharacter.infoCharacter.attack_A.rateDamge[0]) + _mmInfoTalent.GetAdd_Attack_A();
                force = new Vector2(3f, 0f);

                break;

            case SkillType.SKILL_A_2:
                _attack = (damage_Base.Damage * _mmInfoCharacter.infoCharacter.attack_A.rateDamge[1]) + _mmInfoTalent.GetAdd_Attack_A();
                force = new Vector2(3f, 0f);

                break;

            case SkillType.SKILL_A_3:
                _attack = (damage_Base.Damage * _mmInfoCharacter.infoCharacter.attack_A.rateDamge[2]) + _mmInfoTalent.GetAdd_Attack_A();
                force = new Vector2(3f, 0f);


                break;

            case SkillType.SKILL_A_4:
                _attack = (damage_Base.Damage * _mmInfoCharacter.infoCharacter.attack_A.rateDamge[3]) + _mmInfoTalent.GetAdd_Attack_A();
                force = new Vector2(3f, 0f);

                break;


            case SkillType.SKILL_Q_1:
                // Q uses slot 0: base 100, rate 2, fraction 0.1 and flat 5 give 100 * 2 * 1.1 + 5
                // = 225.
                _attack = (damage_Base.Damage * _mmInfoCharacter.infoCharacter.attack_Q.rateDamge[0] * (1f + skillUpdate_percent[0])) + skillUpdate_dame[0];
                force = new Vector2(3f, 0f);

                break;

            case SkillType.SKILL_Q_2:
                _attack = (damage_Base.Damage * _mmInfoCharacter.infoCharacter.attack_Q.rateDamge[1] * (1f + skillUpdate_percent[0])) + skillUpdate_dame[0];
                force = new Vector2(3f, 0f);


                break;

            case SkillType.SKILL_Q_3:
                _attack = (damage_Base.Damage * _mmInfoCharacter.infoCharacter.attack_Q.rateDamge[2] * (1f + skillUpdate_percent[0])) + skillUpdate_dame[0];
                force = new Vector2(3f, 0f);

                break;

            case SkillType.SKILL_Q_4:
                _attack = (damage_Base.Damage * _mmInfoCharacter.infoCharacter.attack_Q.rateDamge[3] * (1f + skillUpdate_percent[0])) + skillUpdate_dame[0];
                force = new Vector2(3f, 0f);

                break;




            case SkillType.SKILL_W_1:
                _attack = (damage_Base.Damage * _mmInfoCharacter.infoCharacter.attack_W.rateDamge[0] * (1f + skillUpdate_percent[1])) + skillUpdate_dame[1];
                force = new Vector2(3f, 0f);

                break;

            case SkillType.SKILL_W_2:
                _attack = (damage_Base.Damage * _mmInfoCharacter.infoCharacter.attack_W.rateDamge[1] * (1f + skillUpdate_percent[1])) + skillUpdate_dame[1];
                force = new Vector2(3f, 0f);

                break;

            case SkillType.SKILL_W_3:
                _attack = (damage_Base.Damage * _mmInfoCharacter.infoCharacter.attack_W.rateDamge[2] * (1f + skillUpdate_percent[1])) + skillUpdate_dame[1];
                force = new Vector2(3f, 0f);

                break;

            case SkillType.SKILL_W_4:
                _attack = (damage_Base.Damage * _mmInfoCharacter.infoCharacter.attack_W.rateDamge[3] * (1f + skillUpdate_percent[1])) + skillUpdate_dame[1];
                force = new Vector2(3f, 0f);

                break;

            case SkillType.SKILL_E_1:
                _attack = (damage_Base.Damage * _mmInfoCharacter.infoCharacter.attack_E.rateDamge[0] * (1f + skillUpdate_percent[2])) + skillUpdate_dame[2];
                // E_1 pushes with a negative x force and E_2 with a positive one, both with a
                // magnitude of 6.
                force = new Vector2(-6f, 0f);

                break;


            case SkillType.SKILL_E_2:
                _attack = (damage_Base.Damage * _mmInfoCharacter.infoCharacter.attack_E.rateDamge[1] * (1f + skillUpdate_percent[2])) + skillUpdate_dame[2];
                force = new Vector2(6f, 0f);

                break;

            case SkillType.SKILL_R_1:
                // R is the only skill that uses upgrade slot 3.
                _attack = (damage_Base.Damage * _mmInfoCharacter.infoCharacter.attack_R.rateDamge[0] * (1f + skillUpdate_percent[3])) + skillUpdate_dame[3];
                force = new Vector2(3f, 0f);

                break;

            case SkillType.SKILL_F_1:
                // F scales only by its rate entry and applies no force.
                _attack = (damage_Base.Damage * _mmInfoCharacter.infoCharacter.attack_F.rateDamge[0]);
                force = new Vector2(0f, 0f);
                break;


            case SkillType.SKILL_JUMP_A1:
                _attack = (damage_Base.Damage * _mmInfoCharacter.infoCharacter.attack_Jump_A.rateDamge[0]) + _mmInfoTalent.GetAdd_Attack_A();
                force = new Vector2(3f, 0f);

                break;

            case SkillType.SKILL_JUMP_A2:
                _attack = (damage_Base.Damage * _mmInfoCharacter.infoCharacter.attack_Jump_A.rateDamge[1]) + _mmInfoTalent.GetAdd_Attack_A();
                force = new Vector2(3f, 0f);


                break;

            case SkillType.SKILL_JUMP_A3:
                _attack = (damage_Base.Damage * _mmInfoCharacter.infoCharacter.attack_Jump_A.rateDamge[2]) + _mmInfoTalent.GetAdd_Attack_A();
                force = new Vector2(3f, 0f);

                break;

            default:
                // Unlisted skills leave force at whatever value the previous call set.
                break;
        }

        // The talent percentage applies after every case: 225 with a 10 percent bonus becomes
        // 247.5.
        _attack = _attack + (_attack * (_mmInfoTalent.GetAdd_Phan_Tram_Damage() / 100f));
        damage = new ItemDamage(_attack, damage_Base.Armor,
             damage_Base.BreakArmor, damage_Base.BaoKich, damage_Base.KhangBaoKich);
        SetDamage(damage, force);
        // Records the last applied skill in skillType.
        this.skillType = _skillType;
    }




}
