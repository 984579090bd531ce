/*
 * Holds six float talent values that other scripts read through getters. Each getter returns its
 * field unchanged, and every value stays zero until set, as the tests do by assigning the fields
 * directly.
 */
using UnityEngine;

/// <summary>A fighter's talent values, set on its object.</summary>
public class MMInfoTalent : MonoBehaviour
{
    public float add_Armor;
    public float add_Break_Armor;
    public float add_Attack_A;
    /// <summary>
    /// With this set to 10, the damage tests expect damage scaled by 1.1.
    /// </summary>
    public float add_Phan_Tram_Damage;
    public float sub_Percent_Damage_Boss;
    public float sub_Percent_Damage_Enemy;

    public float GetAdd_Armor()
    {
        return add_Armor;
    }
    public float GetAdd_Break_Armor()
    {
        return add_Break_Armor;
    }
    public float GetAdd_Attack_A()
    {
        return add_Attack_A;
    }
    public float GetAdd_Phan_Tram_Damage()
    {
        return add_Phan_Tram_Damage;
    }
    public float GetSub_Percent_Damage_Boss()
    {
        return sub_Percent_Damage_Boss;
    }
    public float GetSub_Percent_Damage_Enemy()
    {
        return sub_Percent_Damage_Enemy;
    }
}
