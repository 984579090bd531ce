/*
 * Computes damage for a projectile spawned by the player, using the same skill formulas as the
 * player's character. Awake takes character stats from this object but talent data from the player
 * held by GameScreen.Instance, so that player must exist when the projectile wakes. Start builds
 * damage_Base, then applies the skill that the player's MMDamage last recorded, so the projectile
 * inherits whichever skill the player set most recently. SetDamgeSkillType picks a rate and a
 * force by skill, adds the talent percentage bonus and passes the result to SetDamage.
 */
using System; using System.Collections;using UnityEngine;

public class MMDamage_1022_Bullet : MMDamage, ISetDamage
{
    [HideInInspector]
    public MMInfoCharacter _mmInfoCharacter;
    [HideInInspector]
    public MMInfoTalent _mmInfoTalent;
    /// <summary>
    /// Upgrade terms are indexed by slot: Q uses 0, W 1, E 2 and R 3.
    /// </summary>
    float[] skillUpdate_percent = new float[4];
    float[] skillUpdate_dame = new float[4];
    public void Awake()
    {
        _mmInfoCharacter = GetComponent<MMInfoCharacter>();
        // Talent bonuses come from the player object, not from the projectile.
        _mmInfoTalent = GameScreen.Instance._kungfuPlayer.GetComponent<MMInfoTalent>();
    }

    // Start is called before the first frame update
    void Start()
    {
        damage_Base = new ItemDamage(_mmInfoCharacter.GetDamage(), _mmInfoCharacter.GetArmor(),
              _mmInfoCharacter.GetBreakArmor(), _mmInfoCharacter.GetBaoKich(), _mmInfoCharacter.GetKhangBaoKich());
        // Must come after the damage_Base assignment, because every formula reads it.
        SetDamgeSkillType(GameScreen.Instance._kungfuPlayer.GetComponent<MMDamage>().skillType);
        // Reassigns damage to the unscaled stats after SetDamage has already received the
        // skill-scaled value.
        damage = new ItemDamage(_mmInfoCharacter.GetDamage(), _mmInfoCharacter.GetArmor(),
            _mmInfoCharacter.GetBreakArmor(), _mmInfoCharacter.GetBaoKich(), _mmInfoCharacter.GetKhangBaoKich());
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SetDamgeSkillType(SkillType _skillType)
    {
        // Remains 0 for a skill without a case, so the default case yields zero damage.
        float _attack = 0;
        switch (_skillType)
        {
            case SkillType.SKILL_A_1:
                // Basic and jump attack cases add the player's flat talent attack bonus to the
                // projectile's own base damage times the rate entry.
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
                // Q, W, E and R multiply by (1 + slot fraction) and then add the slot's flat
                // bonus.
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
                // E_1 and E_2 push in opposite x directions with a magnitude of 6.
                force = new Vector2(-6f, 0f);

                break;


            case SkillType.SKILL_E_2:
                _attack = (damage_Base.Damage * _mmInfoCharacter.infoCharacter.attack_E.rateDamge[1] * (1f + skillUpdate_percent[2])) + skillUpdate_dame[2];
                force = new Vector2(6f, 0f);

                break;

            case SkillType.SKILL_R_1:
                _attack = (damage_Base.Damage * _mmInfoCharacter.infoCharacter.attack_R.rateDamge[0] * (1f + skillUpdate_percent[3])) + skillUpdate_dame[3];
                force = new Vector2(3f, 0f);

                break;

            case SkillType.SKILL_F_1:
                // F has no talent or upgrade term and applies no force.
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

            // Unmatched skills keep the force from the previous call.
            default:
                break;
        }

        // Adds the talent percentage bonus: 150 with a 20 percent bonus becomes 180.
        _attack = _attack + (_attack * (_mmInfoTalent.GetAdd_Phan_Tram_Damage() / 100f));
        damage = new ItemDamage(_attack, damage_Base.Armor,
             damage_Base.BreakArmor, damage_Base.BaoKich, damage_Base.KhangBaoKich);
        SetDamage(damage, force);
        // Records the last applied skill in skillType.
        this.skillType = _skillType;
    }

}
