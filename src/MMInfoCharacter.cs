using System;
using UnityEngine;

/// <summary>A character's data, taken from the data file by the id set on its object.</summary>
public class MMInfoCharacter : MonoBehaviour
{
    public int idCharacter;
    public bool isPlayer;
    public InfoCharacter infoCharacter;

    void Awake()
    {
        infoCharacter = Config.GetInfoCharacter(idCharacter);
    }

    public float GetDamage()
    {
        return infoCharacter.damage;
    }
    public float GetArmor()
    {
        return infoCharacter.armor;
    }
    public float GetBreakArmor()
    {
        return infoCharacter.breakArmor;
    }
    public float GetBaoKich()
    {
        return infoCharacter.baoKich;
    }
    public float GetKhangBaoKich()
    {
        return infoCharacter.khangBaoKich;
    }
    public bool GetIsBoss()
    {
        return infoCharacter.isBoss;
    }
}

[Serializable]
public class InfoCharacter
{
    public int id;
    public int hp;
    public float damage;
    public float armor;
    public float breakArmor;
    public float baoKich;
    public float khangBaoKich;
    public bool isBoss;
    /// <summary>How much R charges when this character is hit.</summary>
    public int addPoint_attack;
    public InfoAttack attack_A;
    public InfoAttack attack_Q;
    public InfoAttack attack_W;
    public InfoAttack attack_E;
    public InfoAttack attack_R;
    public InfoAttack attack_F;
    public InfoAttack attack_Jump_A;
}

/// <summary>The damage rate of each step of one attack.</summary>
[Serializable]
public class InfoAttack
{
    public float[] rateDamge;
}
