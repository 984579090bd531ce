using UnityEngine;

/// <summary>Holds the game's shared AudioSource.</summary>
public class SoundManager : MonoBehaviour
{
    public static SoundManager Instance;
    public AudioSource audio;

    void Awake()
    {
        Instance = this;
    }
}
