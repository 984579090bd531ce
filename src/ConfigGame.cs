using UnityEngine;

public class ConfigGame
{
    /// <summary>
    /// The damage of one hit: armor less the attack's armor break (not below 0) reduces it as
    /// 100 / (100 + armor), a critical hit (chance BaoKich less the defender's KhangBaoKich, in
    /// percent) doubles it, and it is rounded up.
    /// </summary>
    public static ResultDamage GetDamageAttack_Character_Player(SkillType _skillType, ItemDamage _attack, ItemDamage _defend, MMInfoCharacter _attackObject, GameObject _defendObject)
    {
        float armor = Mathf.Max(0, _defend.Armor - _attack.BreakArmor);
        float damage = _attack.Damage * 100 / (100 + armor);
        if (Random.Range(0, 100) < _attack.BaoKich - _defend.KhangBaoKich)
        {
            damage *= 2;
        }
        return new ResultDamage { damage = Mathf.CeilToInt(damage) };
    }
}

public class ResultDamage
{
    public int damage;
}
