using System;
using UnityEngine;

/// <summary>
/// The fighter's animation side: each MM_set* that starts an animation sets its Animator parameter
/// and animtorState at once; the Animator then plays it and its events call back into the fighter.
/// </summary>
public class MMPlayer_Animation : MonoBehaviour
{
    public enum Player_Animator
    {
        ANIMATOR_IDLE,
        ANIMATOR_RUN,
        ANIMATOR_JUMP,
        ANIMATOR_ATTACK_A,
        ANIMATOR_ATTACK_JUMP,
        ANIMATOR_ATTACK_Q,
        ANIMATOR_ATTACK_W,
        ANIMATOR_ATTACK_E,
        ANIMATOR_ATTACK_R,
        ANIMATOR_ATTACK_F
    }

    public Animator _animator;
    public Player_Animator animtorState;

    public virtual void MM_setHPLeft()
    {
    }
    public virtual void MM_setHPRight()
    {
    }
    public void MM_setFlipLeft()
    {
        transform.localScale = new Vector3(-1, 1, 1);
        MM_setHPLeft();
    }
    public void MM_setFlipRight()
    {
        transform.localScale = new Vector3(1, 1, 1);
        MM_setHPRight();
    }
    public void MM_setRunLeft()
    {
        MM_setFlipLeft();
        MM_setRunState();
    }
    public void MM_setRunRight()
    {
        MM_setFlipRight();
        MM_setRunState();
    }
    public void MM_setRunState()
    {
        animtorState = Player_Animator.ANIMATOR_RUN;
        _animator.SetBool("isRun", true);
    }
    public void MM_setWaitting()
    {
        MM_setIdleState();
    }
    public void MM_setIdleState()
    {
        animtorState = Player_Animator.ANIMATOR_IDLE;
        _animator.SetBool("isRun", false);
    }
    public void MM_setJump()
    {
        animtorState = Player_Animator.ANIMATOR_JUMP;
        _animator.SetTrigger("jump");
    }

    /// <summary>Sets the combo count parameter of an attack and its state.</summary>
    void MM_setAttack(Player_Animator _state, string _countParameter, int _count)
    {
        animtorState = _state;
        _animator.SetInteger(_countParameter, _count);
    }
    public void MM_setAttack_A_0()
    {
        MM_setAttack_A(1);
    }
    public void MM_setAttack_A(int _count)
    {
        MM_setAttack(Player_Animator.ANIMATOR_ATTACK_A, "countAttack_A", _count);
    }
    public void MM_resetAttack_A()
    {
        _animator.SetInteger("countAttack_A", 0);
    }
    public void MM_setAttack_Jump_1(int _count)
    {
        MM_setAttack_Jump(_count);
    }
    public void MM_setAttack_Jump(int _count)
    {
        MM_setAttack(Player_Animator.ANIMATOR_ATTACK_JUMP, "countAttack_Jump", _count);
    }
    public void MM_resetAttack_Jump()
    {
        _animator.SetInteger("countAttack_Jump", 0);
    }
    public void MM_setAttack_Q_1(int _count)
    {
        MM_setAttack_Q(_count);
    }
    public void MM_setAttack_Q(int _count)
    {
        MM_setAttack(Player_Animator.ANIMATOR_ATTACK_Q, "countAttack_Q", _count);
    }
    public void MM_resetAttack_Q()
    {
        _animator.SetInteger("countAttack_Q", 0);
    }
    public void MM_setAttack_W_1(int _count)
    {
        MM_setAttack_W(_count);
    }
    public void MM_setAttack_W(int _count)
    {
        MM_setAttack(Player_Animator.ANIMATOR_ATTACK_W, "countAttack_W", _count);
    }
    public void MM_resetAttack_W()
    {
        _animator.SetInteger("countAttack_W", 0);
    }
    public void MM_setAttack_E_1(int _count)
    {
        MM_setAttack_E(_count);
    }
    public void MM_setAttack_E(int _count)
    {
        MM_setAttack(Player_Animator.ANIMATOR_ATTACK_E, "countAttack_E", _count);
    }
    public void MM_resetAttack_E()
    {
        _animator.SetInteger("countAttack_E", 0);
    }
    public void MM_setAttack_R()
    {
        animtorState = Player_Animator.ANIMATOR_ATTACK_R;
        _animator.SetTrigger("attack_R");
    }
    public void MM_setAttack_F()
    {
        animtorState = Player_Animator.ANIMATOR_ATTACK_F;
        _animator.SetTrigger("attack_F");
    }

    /// <summary>
    /// Hit, knock-down and get-up only fire their triggers: the state stays, so a caller can still
    /// read what the fighter was doing when hit.
    /// </summary>
    public void MM_setBeAttack()
    {
        _animator.SetTrigger("beAttack");
    }
    public void MM_setFail()
    {
        _animator.SetTrigger("fail");
    }
    public void MM_setGetUp()
    {
        _animator.SetTrigger("getUp");
    }

    /// <summary>
    /// The state of the family a skill step belongs to: RUN runs, SKILL_JUMP_* attack in the air,
    /// and SKILL_X or SKILL_X_n is ANIMATOR_ATTACK_X.
    /// </summary>
    protected static Player_Animator GetSkillState(SkillType _skillType)
    {
        string name = _skillType.ToString();
        if (_skillType == SkillType.RUN)
        {
            return Player_Animator.ANIMATOR_RUN;
        }
        if (name.StartsWith("SKILL_JUMP"))
        {
            return Player_Animator.ANIMATOR_ATTACK_JUMP;
        }
        return (Player_Animator)Enum.Parse(typeof(Player_Animator), "ANIMATOR_ATTACK_" + name[6]);
    }
}
