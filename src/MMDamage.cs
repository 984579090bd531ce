using UnityEngine;

/// <summary>
/// Base of the damage components: damage and force for the current skill, and what the next hit
/// delivers (damageHit, forceHit), handed on by SetDamage.
/// </summary>
public class MMDamage : MonoBehaviour
{
    public ItemDamage damage = new ItemDamage(0, 0, 0, 0, 0);
    public ItemDamage damage_Base = new ItemDamage(0, 0, 0, 0, 0);
    public Vector2 force;
    public SkillType skillType;
    public ItemDamage damageHit = new ItemDamage(0, 0, 0, 0, 0);
    public Vector2 forceHit;

    public void SetDamage(ItemDamage _damage, Vector2 _force)
    {
        damageHit = _damage;
        forceHit = _force;
    }
}
