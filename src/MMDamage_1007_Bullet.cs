/*
 * Sets a projectile's damage from its own character stats. Only SKILL_R_1 changes the damage,
 * scaling base damage by the first attack_R rate with no force; any other skill type leaves the
 * damage built in Start untouched.
 */
using System; using System.Collections;using UnityEngine;

public class MMDamage_1007_Bullet : MMDamage, ISetDamage
{
    [HideInInspector]
    public MMInfoCharacter _mmInfoCharacter;

    public void Awake()
    {
        _mmInfoCharacter = GetComponent<MMInfoCharacter>();
    }

    // Start is called before the first frame update
    void Start()
    {
        // damage_Base holds the stats that SKILL_R_1 scales from.
        damage_Base = new ItemDamage(_mmInfoCharacter.GetDamage(), _mmInfoCharacter.GetArmor(),
            _mmInfoCharacter.GetBreakArmor(), _mmInfoCharacter.GetBaoKich(), _mmInfoCharacter.GetKhangBaoKich());
        // Damage starts as a plain copy of the raw stats.
        damage = new ItemDamage(_mmInfoCharacter.GetDamage(), _mmInfoCharacter.GetArmor(),
            _mmInfoCharacter.GetBreakArmor(), _mmInfoCharacter.GetBaoKich(), _mmInfoCharacter.GetKhangBaoKich());
    }

    // Update is called once per frame
    void Update()
    {

    }




    public void SetDamgeSkillType(SkillType _skillType)
    {
        // This formula has no upgrade or talent terms, unlike the character-side formulas.
        if (_skillType == SkillType.SKILL_R_1)
        {
            damage = new ItemDamage(damage_Base.Damage * _mmInfoCharacter.infoCharacter.attack_R.rateDamge[0], damage_Base.Armor,
              damage_Base.BreakArmor, damage_Base.BaoKich, damage_Base.KhangBaoKich);
            force = Vector2.zero;
            SetDamage(damage, force);
        }
    }




}
