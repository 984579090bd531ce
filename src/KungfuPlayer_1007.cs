/*
 * Drives one playable or opponent fighter on top of MMPlayer by turning button input into combo
 * steps, movement changes and damage handling. The setAttack_* handlers pick a step from the
 * current animator state and bump a per-skill combo counter. MM_SetStartSkill then runs setup for
 * each step as it begins, calling the *_Start, *_Reset and setUnCheckNextCombo_* methods that
 * change gravity, vertical velocity, input direction and moveSpeed. Many steps alter gravity, and
 * idle, run or the last step of a combo set it back to -(2 * maxJumpHeight) / timeToJumpApex²;
 * with maxJumpHeight 4 and timeToJumpApex 0.4 that is -50. TakeDamge scales incoming damage,
 * subtracts HP, ends the match at zero HP and may knock the fighter back.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class KungfuPlayer_1007 : MMPlayer, ICanTakeDamage, IPlayerController
{
    /// <summary>
    /// While true, TakeDamge returns at once. setIsGod sets it and EndIsGod clears it two seconds
    /// later.
    /// </summary>
    public bool isGod;

    #region ParameterSkill

    /// <summary>
    /// Set by a jump from the ground; the landing effect in Update plays once and clears it.
    /// </summary>
    bool isCheckFallDownEffect;
    #region SKILL A

    /// <summary>
    /// setAttack_A advances the ground combo only while the request count is below this cap, so
    /// taps can reach steps 1 through 7. Step 8 is reached only through MM_SetStartSkill.
    /// </summary>
    private float atk_A_MAXCOMBO = 7;
    /// <summary>
    /// Step number that MM_SetStartSkill last reported as started. setAttack_A advances only when
    /// the request count equals it, so each started step takes one tap. For example, with count 2
    /// and current 1, further taps are dropped until SKILL_A_2 starts and sets this to 2.
    /// </summary>
    int curr_Attack_A;
    /// <summary>
    /// Ground combo steps requested so far. resetAttack_A sets it back to 0 whenever idle or run
    /// state is entered.
    /// </summary>
    int atk_A_countAttack = 0;
    /// <summary>
    /// Air combo step count. setAttack_A increments it with no cap, and resetAttack_J_A resets it
    /// through resetAttack_Jump when SKILL_JUMP_A5 starts or idle or run resumes.
    /// </summary>
    int atk_Jump_A_countAttack = 0;
    /// <summary>
    /// Each isCheckNext* flag is written together with the animator bool of the same name and is
    /// never read inside this class. The animator parameter is the value that takes effect.
    /// </summary>
    bool isCheckNextCombo_A;
    public T_1007_airA7 t_1007_airA7Prefab;
    int atk_JUMP_A_MAXCOMBO = 4;
    bool isCheckNextCombo_Jump;
    #endregion

    #region SKILL E
    /// <summary>
    /// Cap for the E combo. Once the count reaches 3, a further tap still replays step 3 through
    /// MM_setAttack_E(3).
    /// </summary>
    private int atk_E_MAXCOMBO = 3;
    int atk_E_countAttack = 0;
    bool isCheckNextCombo_E;
    #endregion
    #region SKILL Q
    /// <summary>
    /// Cap for the Q combo. Starting SKILL_Q_4 resets the count, so the next tap opens at step 1
    /// again.
    /// </summary>
    private int atk_Q_MAXCOMBO = 4;
    int atk_Q_countAttack = 0;
    bool isCheckNextCombo_Q;
    /// <summary>
    /// AddBullet_R picks an index with Random.Range(0, 3), which yields 0, 1 or 2, so this list
    /// needs at least three entries.
    /// </summary>
    public List<KungfuPlayer_1007_Bullet> list_Bullet_1007_Prefabs;
    #endregion
    #region SKILL W
    /// <summary>
    /// Cap for the W combo. Starting SKILL_W_3 resets the count to 0.
    /// </summary>
    private int atk_W_MAXCOMBO = 2;
    int atk_W_countAttack = 0;
    bool isCheckNextCombo_W;
    #endregion

    bool isCheckNext_Jump;

    #endregion

    #region BASIC
    public override void Start()
    {
        base.Start();
    }
    public override void Update()
    {
        base.Update();

        // The landing effect needs ground contact, the animator still in jump state and the flag
        // set by a ground jump. Clearing the flag first makes it fire once per jump, not every
        // grounded frame.
        if (controller.collisions.below && animtorState == MMPlayer_Animation.Player_Animator.ANIMATOR_JUMP && isCheckFallDownEffect)
        {
            isCheckFallDownEffect = false;
            SetShowFallDownEffect();
        }
    }
    public override void LateUpdate()
    {
        base.LateUpdate();
        // Passes the horizontal movement moveT.x to GameScreen each frame, after the base
        // LateUpdate has run.
        GameScreen.Instance.UpdateQuangDuongDiChuyen(moveT.x);
    }

    public void setRunLeft()
    {
        Debug.Log("setRunLeftsetRunLeftsetRunLeftsetRunLeft");
        // In the air the fighter only turns to face left, while the input still steers left. On
        // the ground the run animation starts as well.
        input = new Vector2(-1, 0f);
        if (animtorState == MMPlayer_Animation.Player_Animator.ANIMATOR_JUMP)
        {
            MM_setFlipLeft();
        }
        else
        {
            MM_setRunLeft();
        }
    }
    public void setRunRight()
    {
        Debug.Log("setRunRightsetRunRightsetRunRightsetRunRightsetRunRight");
        input = new Vector2(1, 0f);
        if (animtorState == MMPlayer_Animation.Player_Animator.ANIMATOR_JUMP)
        {
            MM_setFlipRight();
        }
        else
        {
            MM_setRunRight();
        }
    }
    public override void MM_setHPLeft()
    {
        base.MM_setHPLeft();
        // Mirrors the HP group for left facing and shifts it 0.24 units left. MM_setHPRight
        // restores scale 1 and offset 0.
        hpGroup.transform.localScale = new Vector3(-1, 1, 1);
        hpGroup.transform.localPosition = new Vector3(-0.24f, 1, 0);
    }
    public override void MM_setHPRight()
    {
        base.MM_setHPLeft();
        hpGroup.transform.localScale = new Vector3(1, 1, 1);
        hpGroup.transform.localPosition = new Vector3(0, 1, 0);
    }


    public void setParameterRunning()
    {
        isRunning = true;
    }
    public void setResetRunning()
    {
        // During ATTACK_F the input is kept, so releasing the run button does not stop the dash
        // set by setAttack_F_setSpeedX.
        if (animtorState != MMPlayer_Animation.Player_Animator.ANIMATOR_ATTACK_F)
        {
            input = Vector2.zero;
        }
        isRunning = false;
    }
    public void setWaitting()
    {
        input = Vector2.zero;
        isRunning = false;
        // Input is always cleared, but the waiting animation is requested only on the ground, so a
        // release in mid-air leaves the jump animation running.
        if (controller.collisions.below)
        {
            MM_setWaitting();
        }
    }

    #endregion
    /// <summary>
    /// Idle or run starts the ground combo at step 1. During ATTACK_A it advances only below the
    /// cap and after the previous step has started. Jump starts the air combo at step 1, and
    /// ATTACK_JUMP advances it. Any other state ignores the tap.
    /// </summary>
    public void setAttack_A()
    {
        if (animtorState == MMPlayer_Animation.Player_Animator.ANIMATOR_IDLE || animtorState == MMPlayer_Animation.Player_Animator.ANIMATOR_RUN)
        {
            resetSpeedX();
            atk_A_countAttack = 1;
            MM_setAttack_A_0();
        }
        else if (animtorState == MMPlayer_Animation.Player_Animator.ANIMATOR_ATTACK_A)
        {
            Debug.Log("atk_A_countAttackatk_A_countAttackatk_A_countAttackatk_A_countAttack11111111111111");
            if (atk_A_countAttack < atk_A_MAXCOMBO && atk_A_countAttack == curr_Attack_A)
            {
                Debug.Log("atk_A_countAttackatk_A_countAttackatk_A_countAttackatk_A_countAttack");
                atk_A_countAttack++;
                MM_setAttack_A(atk_A_countAttack);
            }
        }
        else if (animtorState == MMPlayer_Animation.Player_Animator.ANIMATOR_JUMP)
        {
            atk_Jump_A_countAttack = 1;
            MM_setAttack_Jump_1(atk_Jump_A_countAttack);
        }
        else if (animtorState == MMPlayer_Animation.Player_Animator.ANIMATOR_ATTACK_JUMP)
        {
            atk_Jump_A_countAttack++;
            MM_setAttack_Jump(atk_Jump_A_countAttack);
        }
    }

    public void setCheckNextCombo_A()
    {
        isCheckNextCombo_A = true;
        _animator.SetBool("isNextCombo_A", true);
    }
    public void setUnCheckNextCombo_A()
    {
        isCheckNextCombo_A = false;
        _animator.SetBool("isNextCombo_A", false);
    }

    public void setAttackA7_2_Start()
    {
        // Ends the hover from SKILL_A_7, which set gravity to 0, by restoring full gravity. It
        // drives the fighter down at -30 and forward along its facing at six times run speed.
        gravity = -(2 * maxJumpHeight) / Mathf.Pow(timeToJumpApex, 2);
        velocity.y = -30f;
        if (transform.localScale.x > 0)
        {
            input = new Vector2(1, 0f);
        }
        else
        {
            input = new Vector2(-1, 0f);
        }
        moveSpeed = 6 * speedRun;
        AddAttackA7_Effect();
    }
    private void AddAttackA7_Effect()
    {
        // The effect sits in EffectTransform space at the fighter's local position, 0.488 units
        // behind its facing and 0.2 below, at z 399. Facing left, it is mirrored with scale x -1.
        T_1007_airA7 airA7Effect = Instantiate(t_1007_airA7Prefab, Vector3.zero, Quaternion.identity);
        airA7Effect.gameObject.transform.parent = GameScreen.Instance.EffectTransform;
        if (transform.localScale.x > 0)
        {
            airA7Effect.gameObject.transform.localPosition = new Vector3(-0.488f + this.gameObject.transform.localPosition.x, -0.2f + this.transform.localPosition.y, 399);
            airA7Effect.gameObject.transform.localScale = new Vector3(1, 1, 1);
        }
        else
        {
            airA7Effect.gameObject.transform.localPosition = new Vector3(0.488f + this.gameObject.transform.localPosition.x, -0.2f + this.transform.localPosition.y, 399);
            airA7Effect.gameObject.transform.localScale = new Vector3(-1, 1, 1);
        }
    }
    public void setCheckNextCombo_Jump()
    {
        isCheckNextCombo_Jump = true;
        _animator.SetBool("isNextCombo_Jump", true);
    }
    public void setUnCheckNextCombo_Jump()
    {
        isCheckNextCombo_Jump = false;
        _animator.SetBool("isNextCombo_Jump", false);
    }
    public void reset_J_SpeedX()
    {
        // Restores full gravity and run speed and stops horizontal input, which undoes any air
        // combo step.
        gravity = -(2 * maxJumpHeight) / Mathf.Pow(timeToJumpApex, 2);
        moveSpeed = speedRun;
        resetSpeedX();
    }
    public void resetAttack_Jump()
    {
        // Ends the air combo. It zeroes the count, resets the base jump attack, restores gravity
        // and speed, and clears the next-combo bool.
        atk_Jump_A_countAttack = 0;
        MM_resetAttack_Jump();
        gravity = -(2 * maxJumpHeight) / Mathf.Pow(timeToJumpApex, 2);
        moveSpeed = speedRun;
        setUnCheckNextCombo_Jump();
    }
    public void setAttack_J_A1_start()
    {
        // Air steps 1 to 3 divide the current gravity rather than the full value and zero the
        // vertical velocity. Back-to-back steps therefore compound: -50 becomes -12.5, then -1.25,
        // then -0.125.
        gravity = gravity / 4;
        velocity.y = 0f;
        moveSpeed = speedRun / 2f;
    }
    public void setAttack_J_A2_start()
    {
        gravity = gravity / 10;
        velocity.y = 0f;
        moveSpeed = speedRun / 2f;
    }

    public void setAttack_J_A3_start()
    {
        gravity = gravity / 10f;
        velocity.y = 0f;
        moveSpeed = speedRun / 2f;
    }

    public void setAttack_J_A4_start()
    {
        // Air step 4 restores full gravity and pushes along the facing at three times run speed.
        // Vertical velocity is left as it was.
        if (transform.localScale.x > 0)
        {
            input = new Vector2(1, 0f);
        }
        else
        {
            input = new Vector2(-1, 0f);
        }
        gravity = -(2 * maxJumpHeight) / Mathf.Pow(timeToJumpApex, 2);
        moveSpeed = 3 * speedRun;

    }
    public void resetAttack_J_A()
    {
        gravity = -(2 * maxJumpHeight) / Mathf.Pow(timeToJumpApex, 2);
        moveSpeed = speedRun;
    }
    public void resetAttack_J_A_SpeedX()
    {
        gravity = -(2 * maxJumpHeight) / Mathf.Pow(timeToJumpApex, 2);
        moveSpeed = speedRun;
        resetSpeedX();
    }
    public void setAttack_E()
    {
        Debug.Log("setAttack_EsetAttack_E");
        // A first tap from idle or run calls MM_setAttack_E_1. Taps during ATTACK_E call
        // MM_setAttack_E with the count, which is capped at atk_E_MAXCOMBO.
        if (animtorState == MMPlayer_Animation.Player_Animator.ANIMATOR_IDLE || animtorState == MMPlayer_Animation.Player_Animator.ANIMATOR_RUN || animtorState == MMPlayer_Animation.Player_Animator.ANIMATOR_ATTACK_E)
        {
            resetSpeedX();
            if (atk_E_countAttack < atk_E_MAXCOMBO)
            {
                atk_E_countAttack++;
                Debug.Log("atk_E_countAttack:" + atk_E_countAttack);
            }
            if (animtorState == MMPlayer_Animation.Player_Animator.ANIMATOR_ATTACK_E)
            {
                MM_setAttack_E(atk_E_countAttack);
            }
            else
            {
                MM_setAttack_E_1(atk_E_countAttack);
            }
        }
    }
    public void setCheckNextCombo_E()
    {
        isCheckNextCombo_E = true;
        _animator.SetBool("isNextCombo_E", true);
    }
    public void setUnCheckNextCombo_E()
    {
        isCheckNextCombo_E = false;
        _animator.SetBool("isNextCombo_E", false);
    }
    public void resetAttack_E()
    {
        // Called from SetResetSkill and when SKILL_E_4 starts, so the next E tap opens at step 1.
        atk_E_countAttack = 0;
        MM_resetAttack_E();
    }

    public void setAttackE2_Start()
    {
        // Starts from full gravity and halves it (-50 becomes -25). It launches upward at 0.75 of
        // maxJumpVelocity and moves forward at twice run speed.
        gravity = -(2 * maxJumpHeight) / Mathf.Pow(timeToJumpApex, 2);
        gravity = gravity / 2f;
        velocity.y = 0.75f * maxJumpVelocity;
        if (transform.localScale.x > 0)
        {
            input = new Vector2(1, 0f);
        }
        else
        {
            input = new Vector2(-1, 0f);
        }
        moveSpeed = 2 * speedRun;
    }
    public void setAttackE2_Reset()
    {
        gravity = -(2 * maxJumpHeight) / Mathf.Pow(timeToJumpApex, 2);
        velocity.y = 0f;
        input = Vector2.zero;
        moveSpeed = speedRun;
    }

    public void setAttackE3_Start()
    {
        // With no gravity, the vertical velocity of 1 gives a slow steady rise. setAttackE3_Reset
        // ends it by restoring gravity and driving down at -20.
        gravity = 0f;
        velocity.y = 1f;
        input = Vector2.zero;
    }
    public void setAttackE3_Reset()
    {
        Debug.Log("setAttackE3_ResetsetAttackE3_ResetsetAttackE3_Reset");
        gravity = -(2 * maxJumpHeight) / Mathf.Pow(timeToJumpApex, 2);
        velocity.y = -20;
        input = Vector2.zero;
        moveSpeed = speedRun;
    }

    public void setAttack_F()
    {
        // F starts only from idle or run. Any other state ignores the request.
        if (animtorState == MMPlayer_Animation.Player_Animator.ANIMATOR_IDLE || animtorState == MMPlayer_Animation.Player_Animator.ANIMATOR_RUN)
        {
            resetSpeedX();
            MM_setAttack_F();
        }
    }
    public void setAttack_F_setSpeedX()
    {
        // Dashes along the facing at fifteen times run speed until setAttack_F_resetSpeedX clears
        // the input and restores run speed.
        if (transform.localScale.x > 0)
        {
            input = new Vector2(1, 0f);
        }
        else
        {
            input = new Vector2(-1, 0f);
        }
        moveSpeed = 15 * speedRun;
    }
    public void setAttack_F_resetSpeedX()
    {
        input = Vector2.zero;
        moveSpeed = speedRun;
    }


    public void setAttack_Q()
    {
        // Same pattern as E with a cap of 4. The first tap from idle or run goes through
        // MM_setAttack_Q_1, and later taps go through MM_setAttack_Q.
        if (animtorState == MMPlayer_Animation.Player_Animator.ANIMATOR_IDLE || animtorState == MMPlayer_Animation.Player_Animator.ANIMATOR_RUN || animtorState == MMPlayer_Animation.Player_Animator.ANIMATOR_ATTACK_Q)
        {
            resetSpeedX();
            if (atk_Q_countAttack < atk_Q_MAXCOMBO)
            {
                atk_Q_countAttack++;
            }
            if (animtorState == MMPlayer_Animation.Player_Animator.ANIMATOR_ATTACK_Q)
            {
                MM_setAttack_Q(atk_Q_countAttack);
            }
            else
            {
                MM_setAttack_Q_1(atk_Q_countAttack);
            }
        }
    }
    public void setCheckNextCombo_Q()
    {
        isCheckNextCombo_Q = true;
        _animator.SetBool("isNextCombo_Q", true);
    }
    public void setUnCheckNextCombo_Q()
    {
        isCheckNextCombo_Q = false;
        _animator.SetBool("isNextCombo_Q", false);
    }
    public void resetAttack_Q()
    {
        atk_Q_countAttack = 0;
        MM_resetAttack_Q();
    }

    public void setAttack_R()
    {
        if (animtorState == MMPlayer_Animation.Player_Animator.ANIMATOR_IDLE || animtorState == MMPlayer_Animation.Player_Animator.ANIMATOR_RUN)
        {
            resetSpeedX();
            MM_setAttack_R();
        }
    }
    public void setAttackR_Start()
    {
        // Holds the fighter in place for R: no gravity, no vertical velocity and no input.
        // setAttackR_Reset restores gravity and speed.
        gravity = 0f;
        velocity.y = 0f;
        input = Vector2.zero;
    }
    public void setAttackR_Reset()
    {
        gravity = -(2 * maxJumpHeight) / Mathf.Pow(timeToJumpApex, 2);
        input = Vector2.zero;
        moveSpeed = speedRun;
    }
    public void setAttack_R_Bullet_start()
    {
        // Spawns 25 pairs of bullets, 50 in all. Pair i is delayed i * 0.1 + 0.05 seconds, so
        // releases run from 0.05 to 2.45 seconds.
        for (int i = 0; i < 25; i++)
        {
            AddBullet_R(0, i);
            AddBullet_R(1, i);
        }
    }
    void AddBullet_R(int index, int indexTime)
    {
        Vector3 v3 = Vector3.zero;
        v3.z = 415;
        // Index 1 spawns 0 to 0.3 ahead and 0 to 0.55 up, angled -30 to -20 degrees. Index 0
        // overrides these with a spot near the center (±0.15), 0.5 to 0.9 up, angled -40 to -30.
        float x = UnityEngine.Random.Range(0, 0.3f);
        float y = UnityEngine.Random.Range(0, 0.55f);
        float angle = UnityEngine.Random.Range(-30f, -20f);
        if (index == 0)
        {
            x = UnityEngine.Random.Range(-0.15f, 0.15f);
            y = UnityEngine.Random.Range(0.5f, 0.9f);
            angle = UnityEngine.Random.Range(-40f, -30f);
        }
        v3.x = this.gameObject.transform.position.x + x;
        v3.y = this.gameObject.transform.position.y + y;
        int indexBullet = UnityEngine.Random.Range(0, 3);
        KungfuPlayer_1007_Bullet bullet = Instantiate(list_Bullet_1007_Prefabs[indexBullet], Vector3.zero, Quaternion.identity);
        // A fighter tagged "Enemy" retags the bullet's hierarchy through Config.AddTagRecursively.
        // Other fighters keep the prefab's tags.
        if (this.transform.tag.Equals("Enemy"))
        {
            Config.AddTagRecursively(bullet.transform, "AttackEnemy", 21);
        }
        bool isFaceRight = true;
        // Bullets fly the way this fighter faces.
        if (transform.localScale.x < 0)
        {
            isFaceRight = false;
            // Facing left mirrors the horizontal offset to the other side of the fighter.
            v3.x = this.gameObject.transform.position.x - x;
        }

        float timeDelayStart = indexTime * 0.1f + 0.05f;
        Debug.Log("timeDelayStart" + timeDelayStart);
        bullet.SetInitInfoBullet(SkillType.SKILL_R_1, isFaceRight, angle, 0.6f, timeDelayStart);
        bullet.gameObject.transform.parent = GameScreen.Instance.EffectTransform;
        bullet.gameObject.transform.localPosition = v3;
    }

    public void setAttack_W()
    {
        Debug.Log("setAttack_WsetAttack_W");
        // Same pattern as E and Q with a cap of 2. The first tap goes through MM_setAttack_W_1,
        // and later taps go through MM_setAttack_W.
        if (animtorState == MMPlayer_Animation.Player_Animator.ANIMATOR_IDLE || animtorState == MMPlayer_Animation.Player_Animator.ANIMATOR_RUN || animtorState == MMPlayer_Animation.Player_Animator.ANIMATOR_ATTACK_W)
        {
            resetSpeedX();
            if (atk_W_countAttack < atk_W_MAXCOMBO)
            {
                atk_W_countAttack++;
                Debug.Log("atk_W_countAttack:" + atk_W_countAttack);
            }
            if (animtorState == MMPlayer_Animation.Player_Animator.ANIMATOR_ATTACK_W)
            {
                MM_setAttack_W(atk_W_countAttack);
            }
            else
            {
                MM_setAttack_W_1(atk_W_countAttack);
            }
        }
    }
    public void setCheckNextCombo_W()
    {
        isCheckNextCombo_W = true;
        _animator.SetBool("isNextCombo_W", true);
    }
    public void setUnCheckNextCombo_W()
    {
        isCheckNextCombo_W = false;
        _animator.SetBool("isNextCombo_W", false);
    }
    public void resetAttack_W()
    {
        atk_W_countAttack = 0;
        MM_resetAttack_W();
    }

    public void setAttack_W1_Start()
    {
        // W step 1 rises at 4 with no gravity. Its reset stops the rise and leaves a quarter of
        // full gravity (-12.5 for -50) for a slow fall.
        gravity = 0f;
        velocity.y = 4f;
    }
    public void setAttack_W1_Reset()
    {
        velocity.y = 0f;
        gravity = -(2 * maxJumpHeight) / Mathf.Pow(timeToJumpApex, 2);
        gravity = gravity / 4;
    }
    public void setAttack_W2_Start()
    {
        // W step 2 freezes the fighter in the air. Its reset restores full gravity.
        velocity.y = 0f;
        gravity = 0f;
    }
    public void setAttack_W2_Reset()
    {
        velocity.y = 0f;
        gravity = -(2 * maxJumpHeight) / Mathf.Pow(timeToJumpApex, 2);
    }
    public void setJump()
    {
        Debug.Log("setJumpsetJumpsetJumpsetJump");
        // Idle, run and jump states allow a jump. The doubleJump trigger is reset first, so a
        // trigger left from an earlier tap cannot fire late.
        if (animtorState == MMPlayer_Animation.Player_Animator.ANIMATOR_IDLE || animtorState == MMPlayer_Animation.Player_Animator.ANIMATOR_RUN || animtorState == MMPlayer_Animation.Player_Animator.ANIMATOR_JUMP)
        {
            _animator.ResetTrigger("doubleJump");
            if (controller.collisions.below)
            {
                Debug.Log("Jump 11111111111");
                // A ground jump uses full jump velocity, refills the jump count, arms the landing
                // effect and starts the jump animation.
                velocity.y = maxJumpVelocity;
                numberOfJumpLeft = numberOfJumpMax;
                isCheckFallDownEffect = true;
                MM_setJump();
            }
            else
            {
                Debug.Log("DoubleJump");
                // Each air tap spends one jump, and upward speed is added only while jumps remain,
                // though the trigger always fires. With numberOfJumpMax 2, the first air tap drops
                // the count to 1 and boosts. The second drops it to 0 with no boost.
                numberOfJumpLeft--;
                if (numberOfJumpLeft > 0)
                {
                    velocity.y = minJumpVelocity;
                }
                _animator.SetTrigger("doubleJump");
            }
            // Skill buttons stay disabled until MM_setParamater finds the fighter grounded again.
            ButtonController.Instance.SetDisableSkill_Jumping();
        }
    }
    public void setCheckNext_Jump()
    {
        isCheckNext_Jump = true;
        _animator.SetBool("isCheckNext_Jump", true);
    }
    public void resetCheckNext_Jump()
    {
        isCheckNext_Jump = false;
        _animator.SetBool("isCheckNext_Jump", false);
    }

    public void setIsJump()
    {
        _animator.SetBool("isJump", true);
    }
    public void resetIsJump()
    {
        _animator.SetBool("isJump", false);
    }
    public void SetResetSkill(SkillType _buttonTypeSkill)
    {
        Debug.Log("_buttonTypeSkill:" + _buttonTypeSkill);
        // Resets the Q, W or E combo count only when that skill is not the current animator state,
        // so a combo in progress keeps its count. Other skill types do nothing.
        if (_buttonTypeSkill == SkillType.SKILL_Q)
        {
            if (!CheckIsSkill(_buttonTypeSkill))
            {
                resetAttack_Q();
            }
        }
        else if (_buttonTypeSkill == SkillType.SKILL_W)
        {
            if (!CheckIsSkill(_buttonTypeSkill))
            {
                resetAttack_W();
            }
        }
        else if (_buttonTypeSkill == SkillType.SKILL_E)
        {
            if (!CheckIsSkill(_buttonTypeSkill))
            {
                Debug.Log("SetResetSkill  resetAttack_E");
                resetAttack_E();
            }
        }
    }
    /// <summary>
    /// Returns true only when the given Q, W or E skill is the current animator state, and false
    /// for any other type.
    /// </summary>
    public bool CheckIsSkill(SkillType _typeSkill)
    {
        if (_typeSkill == SkillType.SKILL_Q)
        {
            if (animtorState == MMPlayer_Animation.Player_Animator.ANIMATOR_ATTACK_Q)
            {
                return true;
            }
        }
        else if (_typeSkill == SkillType.SKILL_W)
        {
            if (animtorState == MMPlayer_Animation.Player_Animator.ANIMATOR_ATTACK_W)
            {
                return true;
            }
        }
        else if (_typeSkill == SkillType.SKILL_E)
        {
            if (animtorState == MMPlayer_Animation.Player_Animator.ANIMATOR_ATTACK_E)
            {
                return true;
            }
        }
        return false;
    }
    public void SetTouchPressed_A()
    {
        _animator.SetBool("isPressed_A", true);
    }
    public void SetTouchRelease_A()
    {
        _animator.SetBool("isPressed_A", false);
    }
    /// <summary>
    /// Returns whether the current state lets the skill start. A, Q, W and E also pass during their
    /// own attack so the combo can continue, R and F pass only from idle or run, and RUN also
    /// passes during a jump. Unlisted types return false.
    /// </summary>
    public bool CheckSkillInUse(SkillType _buttonTypeSkill)
    {
        if (_buttonTypeSkill == SkillType.SKILL_A)
        {
            if (animtorState == MMPlayer_Animation.Player_Animator.ANIMATOR_IDLE || animtorState == MMPlayer_Animation.Player_Animator.ANIMATOR_RUN || animtorState == MMPlayer_Animation.Player_Animator.ANIMATOR_ATTACK_A)
            {
                return true;
            }
        }
        else if (_buttonTypeSkill == SkillType.SKILL_Q)
        {
            if (animtorState == MMPlayer_Animation.Player_Animator.ANIMATOR_IDLE || animtorState == MMPlayer_Animation.Player_Animator.ANIMATOR_RUN || animtorState == MMPlayer_Animation.Player_Animator.ANIMATOR_ATTACK_Q)
            {
                return true;
            }
        }
        else if (_buttonTypeSkill == SkillType.SKILL_W)
        {
            if (animtorState == MMPlayer_Animation.Player_Animator.ANIMATOR_IDLE || animtorState == MMPlayer_Animation.Player_Animator.ANIMATOR_RUN || animtorState == MMPlayer_Animation.Player_Animator.ANIMATOR_ATTACK_W)
            {
                return true;
            }
        }
        else if (_buttonTypeSkill == SkillType.SKILL_E)
        {
            if (animtorState == MMPlayer_Animation.Player_Animator.ANIMATOR_IDLE || animtorState == MMPlayer_Animation.Player_Animator.ANIMATOR_RUN || animtorState == MMPlayer_Animation.Player_Animator.ANIMATOR_ATTACK_E)
            {
                return true;
            }
        }
        else if (_buttonTypeSkill == SkillType.SKILL_R)
        {
            if (animtorState == MMPlayer_Animation.Player_Animator.ANIMATOR_IDLE || animtorState == MMPlayer_Animation.Player_Animator.ANIMATOR_RUN)
            {
                return true;
            }
        }
        else if (_buttonTypeSkill == SkillType.SKILL_F)
        {
            if (animtorState == MMPlayer_Animation.Player_Animator.ANIMATOR_IDLE || animtorState == MMPlayer_Animation.Player_Animator.ANIMATOR_RUN)
            {
                return true;
            }
        }
        else if (_buttonTypeSkill == SkillType.RUN)
        {
            if (animtorState == MMPlayer_Animation.Player_Animator.ANIMATOR_IDLE || animtorState == MMPlayer_Animation.Player_Animator.ANIMATOR_RUN || animtorState == MMPlayer_Animation.Player_Animator.ANIMATOR_JUMP)
            {
                return true;
            }
        }
        return false;
    }
    public void TakeDamge(ItemDamage _attackDamge, Vector2 _force, SkillType _skillType, MMInfoCharacter _attackObject)
    {
        if (isGod)
        {
            return;
        }
        MM_setBeAttack();
        // Base damage comes from ConfigGame using the skill, the attack item, this fighter's
        // MMDamage value and the attacker.
        var resultDamage = ConfigGame.GetDamageAttack_Character_Player(_skillType, _attackDamge, GetComponent<MMDamage>().damage, _attackObject, this.gameObject);
        if (_attackObject.GetIsBoss())
        {
            float sub = mmInfoTalent.GetSub_Percent_Damage_Boss();
            // The talent percent cuts damage and CeilToInt rounds up. For example, 100 damage with
            // 15 percent off gives 85, and 33 with 12.5 percent off gives 28.875, which becomes
            // 29.
            resultDamage.damage = Mathf.CeilToInt(resultDamage.damage * (1 - sub / 100));
        }
        else
        {
            float sub = mmInfoTalent.GetSub_Percent_Damage_Enemy();
            resultDamage.damage = Mathf.CeilToInt(resultDamage.damage * (1 - sub / 100));
        }

        Vector3 v3 = Vector3.zero;
        Vector2 size = Vector2.zero;
        // The capsule collider is tried before the box. If neither exists, size stays zero and the
        // number appears exactly at the fighter's position.
        if (gameObject.GetComponent<CapsuleCollider2D>())
        {
            size = gameObject.GetComponent<CapsuleCollider2D>().size;
        }
        else if (gameObject.GetComponent<BoxCollider2D>())
        {
            size = gameObject.GetComponent<BoxCollider2D>().size;
        }
        // Jitters the damage number within ±a quarter of the collider width and ±half its height.
        v3.x = this.gameObject.transform.localPosition.x + UnityEngine.Random.Range(-size.x / 4, size.x / 4);
        v3.y = this.gameObject.transform.localPosition.y + UnityEngine.Random.Range(-size.y / 2, size.y / 2);
        SubHPEffect subHPEffect = Instantiate(Resources.Load("Effect/SubHPEffect_HeroHit", typeof(SubHPEffect)), Vector3.zero, Quaternion.identity) as SubHPEffect;
        subHPEffect.gameObject.transform.parent = GameScreen.Instance.EffectTransform;
        subHPEffect.gameObject.transform.localPosition = v3;
        subHPEffect.InitSubHP(resultDamage.damage);

        if (GameScreen.Instance.isShowEffect_Effup_Player)
        {
            Effup_Effup effup = Instantiate(Resources.Load("Effup_effup", typeof(Effup_Effup)), Vector3.zero, Quaternion.identity) as Effup_Effup;
            effup.InitEffup(0);
            effup.gameObject.transform.parent = GameScreen.Instance.EffectTransform;
            effup.gameObject.transform.localPosition = new Vector3(this.gameObject.transform.localPosition.x, this.gameObject.transform.localPosition.y, 0);
        }
        mmHpPlayer.SubHP(resultDamage.damage);

        // At zero or less HP, a fighter tagged "Player" shows the lose popup and any other shows
        // the win popup.
        if (mmHpPlayer.GetHP() <= 0)
        {
            if (this.gameObject.tag.Equals("Player"))
            {
                GameScreen.Instance.ShowLosePopup();
            }
            else
            {
                GameScreen.Instance.ShowWinPopup();
            }
        }

        // Every hit that gets past the isGod check adds the character's addPoint_attack to the R
        // gauge.
        ButtonController.Instance.AddPoint_R(mmInfoCharacter.infoCharacter.addPoint_attack);

        // Knockback applies only with a nonzero force while idle or running. When the attacker
        // stands to the right, x is negated so the push goes away from it. An upward component
        // also starts the fall.
        if (_force != Vector2.zero && CheckBeHitAvaiable())
        {
            resetSpeedX();
            Vector2 force = _force;
            if (this.transform.position.x < _attackObject.transform.position.x)
            {
                force.x *= -1;
            }
            if (force.y > 0)
            {
                SetFail();
            }
            MM_AddForceBeAttack(force);
        }

    }
    /// <summary>
    /// Slides the fighter backward, against its facing, at run speed while the fall animation
    /// plays. ResetFail_SpeedX stops the slide.
    /// </summary>
    public void SetFail()
    {
        resetSpeedX();
        if (transform.localScale.x > 0)
        {
            input = new Vector2(-1, 0f);
        }
        else
        {
            input = new Vector2(1, 0f);
        }
        moveSpeed = speedRun;

        MM_setFail();
    }
    public void ResetFail_SpeedX()
    {
        resetSpeedX();
    }
    public bool CheckBeHitAvaiable()
    {
        // Only idle and run can be knocked back. Attacks, jumps and other states take the damage
        // without the push.
        if (animtorState == MMPlayer_Animation.Player_Animator.ANIMATOR_IDLE || animtorState == MMPlayer_Animation.Player_Animator.ANIMATOR_RUN)
        {
            return true;
        }
        return false;
    }

    #region SET 
    public override void MM_SetStartSkill(SkillType skillType)
    {
        // Runs setup for the step that is just starting, after the base handling.
        base.MM_SetStartSkill(skillType);
        if (skillType == SkillType.RUN)
        {
            setRunState();
        }

        else if (skillType == SkillType.SKILL_A_1)
        {
            // Recording the started step lets setAttack_A accept one more tap. Clearing the
            // next-combo bool means a new tap is needed within this step.
            curr_Attack_A = 1;
            MM_setAttack_A(curr_Attack_A);
            setUnCheckNextCombo_A();
        }
        else if (skillType == SkillType.SKILL_A_2)
        {
            curr_Attack_A = 2;
            MM_setAttack_A(curr_Attack_A);
            setUnCheckNextCombo_A();

        }
        else if (skillType == SkillType.SKILL_A_3)
        {
            curr_Attack_A = 3;
            MM_setAttack_A(curr_Attack_A);
            setUnCheckNextCombo_A();
        }
        else if (skillType == SkillType.SKILL_A_4)
        {
            curr_Attack_A = 4;
            MM_setAttack_A(curr_Attack_A);
            setUnCheckNextCombo_A();
        }
        else if (skillType == SkillType.SKILL_A_5)
        {
            curr_Attack_A = 5;
            MM_setAttack_A(curr_Attack_A);
            setUnCheckNextCombo_A();
        }
        else if (skillType == SkillType.SKILL_A_6)
        {
            curr_Attack_A = 6;
            MM_setAttack_A(curr_Attack_A);
            setUnCheckNextCombo_A();
            // Step 6 launches upward at full jump velocity.
            velocity.y = maxJumpVelocity;
        }
        else if (skillType == SkillType.SKILL_A_7)
        {
            curr_Attack_A = 7;
            MM_setAttack_A(curr_Attack_A);
            setUnCheckNextCombo_A();
            // Step 7 stops input and gravity to hover until setAttackA7_2_Start drives the fighter
            // down.
            input = Vector2.zero;
            gravity = 0;
        }
        else if (skillType == SkillType.SKILL_A_8)
        {
            // Step 8 restores input, speed and full gravity after the dive.
            input = Vector2.zero;
            moveSpeed = speedRun;
            gravity = -(2 * maxJumpHeight) / Mathf.Pow(timeToJumpApex, 2);
        }

        else if (skillType == SkillType.SKILL_Q_1)
        {
            setUnCheckNextCombo_Q();
        }
        else if (skillType == SkillType.SKILL_Q_2)
        {
            setUnCheckNextCombo_Q();
        }
        else if (skillType == SkillType.SKILL_Q_3)
        {
            setUnCheckNextCombo_Q();
        }
        else if (skillType == SkillType.SKILL_Q_4)
        {
            setUnCheckNextCombo_Q();
            // The last Q step resets the count so a new Q sequence can begin.
            resetAttack_Q();
        }
        else if (skillType == SkillType.SKILL_JUMP_A1)
        {
            setAttack_J_A1_start();
            setUnCheckNextCombo_Jump();
        }
        else if (skillType == SkillType.SKILL_JUMP_A2)
        {
            setAttack_J_A2_start();
            setUnCheckNextCombo_Jump();
        }
        else if (skillType == SkillType.SKILL_JUMP_A3)
        {
            setAttack_J_A3_start();
            setUnCheckNextCombo_Jump();
        }
        else if (skillType == SkillType.SKILL_JUMP_A4)
        {
            setAttack_J_A4_start();
        }
        else if (skillType == SkillType.SKILL_JUMP_A5)
        {
            // The fifth air step ends the air combo and restores normal movement.
            resetAttack_Jump();
            resetAttack_J_A_SpeedX();
        }
        else if (skillType == SkillType.SKILL_W_1)
        {
            setUnCheckNextCombo_W();
        }
        else if (skillType == SkillType.SKILL_W_2)
        {
            setUnCheckNextCombo_W();
        }
        else if (skillType == SkillType.SKILL_W_3)
        {
            // The last W step resets the count and restores the full gravity that steps 1 and 2
            // altered.
            resetAttack_W();
            gravity = -(2 * maxJumpHeight) / Mathf.Pow(timeToJumpApex, 2);
        }
        else if (skillType == SkillType.SKILL_E_1)
        {

        }
        else if (skillType == SkillType.SKILL_E_2)
        {
            setUnCheckNextCombo_E();
            setAttackE2_Start();
        }
        else if (skillType == SkillType.SKILL_E_3)
        {
            setUnCheckNextCombo_E();
            setAttackE3_Start();
        }
        else if (skillType == SkillType.SKILL_E_4)
        {
            // The last E step starts the E button's delay, drops the fighter through
            // setAttackE3_Reset and resets the E count.
            ButtonController.Instance.buttonSkill_E.SetStartTimeDelaySkill();
            setUnCheckNextCombo_E();
            setAttackE3_Reset();
            Debug.Log("SetResetSkill  resetAttack_E  SKILL_E_4");
            resetAttack_E();
        }
        else if (skillType == SkillType.SKILL_R_1)
        {
            setAttackR_Start();
        }

    }
    public void setIdleState()
    {
        // Restores default movement and gravity and clears the ground combo, the jump flag and the
        // air combo before idling.
        input = Vector2.zero;
        moveSpeed = speedRun;
        gravity = -(2 * maxJumpHeight) / Mathf.Pow(timeToJumpApex, 2);
        resetAttack_A();
        resetIsJump();
        MM_setIdleState();

        resetAttack_Jump();
    }
    public void setRunState()
    {
        // Takes its direction from ButtonController. Any value other than 1 or -1 leaves input and
        // facing unchanged.
        if (ButtonController.Instance.GetRunningDirection() == 1)
        {
            input = new Vector2(1, 0f);
            MM_setRunRight();
        }
        else if (ButtonController.Instance.GetRunningDirection() == -1)
        {
            input = new Vector2(-1, 0f);
            MM_setRunLeft();
        }

        moveSpeed = speedRun;
        gravity = -(2 * maxJumpHeight) / Mathf.Pow(timeToJumpApex, 2);

        resetAttack_A();
        resetIsJump();
        resetAttack_Jump();
        MM_setRunState();
    }


    public void resetAttack_A()
    {
        atk_A_countAttack = 0;
        MM_resetAttack_A();
    }

    public void resetSpeedX()
    {
        input = Vector2.zero;
        moveSpeed = speedRun;
    }

    #endregion
    public void setIsGod()
    {
        // Only a call made while isGod is false starts a window. Calls during the window do
        // nothing, so the two-second Invoke is never extended.
        if (!isGod)
        {
            isGod = true;
            _animator.SetTrigger("isGod");
            MM_setGetUp();
            Invoke("EndIsGod", 2f);
        }
    }
    public void EndIsGod()
    {
        isGod = false;
    }

    #region BUTTON SKILL

    public void SetTouchPressed_Q()
    {
    }
    public void SetTouchRelease_Q()
    {
    }

    public void SetTouchPressed_W()
    {
    }
    public void SetTouchRelease_W()
    {
    }

    public void SetTouchPressed_E()
    {
    }
    public void SetTouchRelease_E()
    {
    }
    #endregion



    #region Effect

    public void SetShowJumpEffect()
    {
        GameScreen.Instance.SetShowJumpEffect();
    }

    public void SetShowFallDownEffect()
    {
        GameScreen.Instance.SetShowFallDownEffect();
        mmSoundPlayer.PlaySfxSkill(SoundSkillType.fallDown);
    }

    public void SetShakeCamera()
    {
        GameScreen.Instance.SetShakeCamera();
    }

    public void SetShakeCamera2(string _stringPreset)
    {
        GameScreen.Instance.SetShakeCamera2(_stringPreset);
    }
	#endregion
    public override void MM_setParamater()
    {
        base.MM_setParamater();
        // Re-enables the skill buttons that setJump disabled once the fighter is grounded.
        if (controller.collisions.below)
        {
            ButtonController.Instance.SetEnableSkill_Jumping();
        }
    }
}
