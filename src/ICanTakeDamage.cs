using UnityEngine;

/// <summary>Something that an attack can hurt.</summary>
public interface ICanTakeDamage
{
    void TakeDamge(ItemDamage _attackDamge, Vector2 _force, SkillType _skillType, MMInfoCharacter _attackObject);
}
