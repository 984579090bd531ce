using UnityEngine;

/// <summary>A skill button with a cooldown, during which its presses are refused.</summary>
public class ButtonSkill : MonoBehaviour
{
    public float timeDelaySkill = 5;
    float timeDelayLeft;

    void Update()
    {
        if (timeDelayLeft > 0)
        {
            timeDelayLeft -= Time.deltaTime;
        }
    }

    public void SetStartTimeDelaySkill()
    {
        timeDelayLeft = timeDelaySkill;
    }

    public bool CheckReady()
    {
        return timeDelayLeft <= 0;
    }
}
