using UnityEngine;

/// <summary>A fighter's sounds, one clip for each SoundSkillType, played on the shared source.</summary>
public class MMSoundPlayer : MonoBehaviour
{
    public AudioClip[] listClip;

    public void PlaySfxSkill(SoundSkillType _soundSkillType)
    {
        SoundManager.Instance.audio.PlayOneShot(listClip[(int)_soundSkillType]);
    }
}
