using UnityEngine;

/// <summary>A fighter's HP, starting from its character's hp and never below 0.</summary>
public class MMHpPlayer : MonoBehaviour
{
    int hp;

    void Start()
    {
        hp = GetComponent<MMInfoCharacter>().infoCharacter.hp;
    }

    public void SubHP(int _hp)
    {
        hp = Mathf.Max(0, hp - _hp);
    }

    public int GetHP()
    {
        return hp;
    }
}
