using UnityEngine;

/// <summary>The number a hit takes off; it removes itself after a second.</summary>
public class SubHPEffect : MonoBehaviour
{
    public int subHP;

    public void InitSubHP(int _subHP)
    {
        subHP = _subHP;
        Destroy(gameObject, 1f);
    }
}
