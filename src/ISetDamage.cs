/// <summary>A damage component that is told which skill now hits.</summary>
public interface ISetDamage
{
    void SetDamgeSkillType(SkillType _skillType);
}
