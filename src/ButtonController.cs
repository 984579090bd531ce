/*
 * Turns on-screen button presses into calls on the player's fighter controller, which Start takes
 * from GameScreen's fighter. The class itself keeps three pieces of state: the held run direction,
 * a flag that blocks skills while jumping, and the R charge. Awake publishes the instance, and
 * Start needs GameScreen.Instance to be set already.
 */
using UnityEngine;

/// <summary>
/// The on-screen buttons: run, A, jump and the skills Q, W, E, R and F drive the player's fighter
/// through IPlayerController. Skills are refused in the air, E while it cools down and R until it
/// is fully charged.
/// </summary>
public class ButtonController : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so whichever instance wakes last is the one other scripts reach.
    /// </summary>
    public static ButtonController Instance;
    public ButtonSkill buttonSkill_E;
    public int maxPoint_R = 20;
    public int point_R;
    IPlayerController playerController;
    int runningDirection;
    bool isDisableSkill_Jumping;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        // Until Start has run, playerController is null and every press method throws.
        playerController = GameScreen.Instance._kungfuPlayer;
    }

    public void SetPressRunLeft()
    {
        SetPressRun(-1);
    }

    public void SetPressRunRight()
    {
        SetPressRun(1);
    }

    void SetPressRun(int _direction)
    {
        // Stored before the RUN check, so GetRunningDirection reports the held button even when
        // running is refused.
        runningDirection = _direction;
        if (playerController.CheckSkillInUse(SkillType.RUN))
        {
            if (_direction == 1)
            {
                playerController.setRunRight();
            }
            else
            {
                playerController.setRunLeft();
            }
            playerController.setParameterRunning();
        }
    }

    public void SetReleaseRun()
    {
        runningDirection = 0;
        playerController.setResetRunning();
    }

    /// <summary>1 while run right is held, -1 while run left is, else 0.</summary>
    public int GetRunningDirection()
    {
        return runningDirection;
    }

    public void SetPressA()
    {
        playerController.SetTouchPressed_A();
        playerController.setAttack_A();
    }

    public void SetReleaseA()
    {
        playerController.SetTouchRelease_A();
    }

    public void SetPressJump()
    {
        playerController.setJump();
    }

    public void SetPressSkill(SkillType _skillType)
    {
        // Checks run in order: airborne or not in use, then E's cooldown, then R's charge. A
        // refused press changes nothing.
        if (isDisableSkill_Jumping || !playerController.CheckSkillInUse(_skillType))
        {
            return;
        }
        if (_skillType == SkillType.SKILL_E && !buttonSkill_E.CheckReady())
        {
            return;
        }
        if (_skillType == SkillType.SKILL_R)
        {
            if (point_R < maxPoint_R)
            {
                return;
            }
            // The charge is spent only once every check has passed. With maxPoint_R 20, a charge
            // of 19 is refused and a charge of 20 drops to 0 as R fires.
            point_R = 0;
        }
        playerController.SetResetSkill(_skillType);
        if (_skillType == SkillType.SKILL_Q)
        {
            playerController.setAttack_Q();
        }
        else if (_skillType == SkillType.SKILL_W)
        {
            playerController.setAttack_W();
        }
        else if (_skillType == SkillType.SKILL_E)
        {
            playerController.setAttack_E();
        }
        else if (_skillType == SkillType.SKILL_R)
        {
            playerController.setAttack_R();
        }
        else if (_skillType == SkillType.SKILL_F)
        {
            playerController.setAttack_F();
        }
    }

    public void SetDisableSkill_Jumping()
    {
        isDisableSkill_Jumping = true;
    }

    public void SetEnableSkill_Jumping()
    {
        isDisableSkill_Jumping = false;
    }

    /// <summary>Charges R, up to its maximum.</summary>
    public void AddPoint_R(int _point)
    {
        // Example: a charge of 18 plus 5 gives Min(23, 20), so the charge is 20.
        point_R = Mathf.Min(point_R + _point, maxPoint_R);
    }
}
