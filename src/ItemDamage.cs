/// <summary>What a hit carries: damage, armor, armor break, critical chance and critical resistance (percent).</summary>
public class ItemDamage
{
    public float Damage;
    public float Armor;
    public float BreakArmor;
    public float BaoKich;
    public float KhangBaoKich;

    public ItemDamage(float _damage, float _armor, float _breakArmor, float _baoKich, float _khangBaoKich)
    {
        Damage = _damage;
        Armor = _armor;
        BreakArmor = _breakArmor;
        BaoKich = _baoKich;
        KhangBaoKich = _khangBaoKich;
    }
}
