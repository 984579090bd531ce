using UnityEngine;

/// <summary>A one-shot effect in one of its variants; it removes itself after a second.</summary>
public class Effup_Effup : MonoBehaviour
{
    public int typeEffup;

    public void InitEffup(int _typeEffup)
    {
        typeEffup = _typeEffup;
        Destroy(gameObject, 1f);
    }
}
