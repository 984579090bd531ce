using UnityEngine;

/// <summary>
/// A fighter's body: input and gravity move it through its Controller2D every frame, it finds its
/// parts on its object, and it takes hits from the other side's attack colliders.
/// </summary>
public class MMPlayer : MMPlayer_Animation
{
    public Controller2D controller;
    public GameObject hpGroup;
    public MMInfoCharacter mmInfoCharacter;
    public MMInfoTalent mmInfoTalent;
    public MMHpPlayer mmHpPlayer;
    public MMSoundPlayer mmSoundPlayer;

    public float maxJumpHeight = 4;
    public float minJumpHeight = 1;
    public float timeToJumpApex = 0.4f;
    public float speedRun = 5;
    public int numberOfJumpMax = 2;
    public int numberOfJumpLeft;
    public float gravity;
    public float maxJumpVelocity;
    public float minJumpVelocity;
    public float moveSpeed;
    public bool isRunning;
    public Vector2 input;
    public Vector2 velocity;
    /// <summary>This frame's move.</summary>
    public Vector2 moveT;

    public virtual void Start()
    {
        controller = GetComponent<Controller2D>();
        _animator = GetComponent<Animator>();
        mmInfoCharacter = GetComponent<MMInfoCharacter>();
        mmInfoTalent = GetComponent<MMInfoTalent>();
        mmHpPlayer = GetComponent<MMHpPlayer>();
        mmSoundPlayer = GetComponent<MMSoundPlayer>();
        // Example: height 4 reached in 0.4 s gives gravity -50 and a jump speed of 20.
        gravity = -(2 * maxJumpHeight) / Mathf.Pow(timeToJumpApex, 2);
        maxJumpVelocity = Mathf.Abs(gravity) * timeToJumpApex;
        minJumpVelocity = Mathf.Sqrt(2 * Mathf.Abs(gravity) * minJumpHeight);
        moveSpeed = speedRun;
    }

    public virtual void Update()
    {
        velocity.x = input.x * moveSpeed;
        velocity.y += gravity * Time.deltaTime;
        moveT = velocity * Time.deltaTime;
        controller.Move(moveT);
        if (controller.collisions.above || controller.collisions.below)
        {
            velocity.y = 0;
        }
        // After the move, so that a jump's first frame already reads as airborne.
        MM_setParamater();
    }

    public virtual void LateUpdate()
    {
    }

    public virtual void MM_setParamater()
    {
        _animator.SetBool("isGrounded", controller.collisions.below);
        _animator.SetFloat("velocityY", velocity.y);
        _animator.SetBool("isRunning", isRunning);
    }

    /// <summary>
    /// Called as each skill's animation begins: the state follows the skill's family and the
    /// damage component learns which skill now hits.
    /// </summary>
    public virtual void MM_SetStartSkill(SkillType skillType)
    {
        animtorState = GetSkillState(skillType);
        GetComponent<ISetDamage>().SetDamgeSkillType(skillType);
    }

    /// <summary>A push: sideways at |force.x| toward its sign and up by force.y, until the fighter resets its speed.</summary>
    public void MM_AddForceBeAttack(Vector2 force)
    {
        input = new Vector2(Mathf.Sign(force.x), 0f);
        moveSpeed = Mathf.Abs(force.x);
        velocity.y = force.y;
    }

    /// <summary>A "Player" fighter is hit by "AttackEnemy" colliders, an "Enemy" fighter by "AttackPlayer" ones.</summary>
    void OnTriggerEnter2D(Collider2D other)
    {
        string attackTag = tag.Equals("Player") ? "AttackEnemy" : "AttackPlayer";
        if (other.tag.Equals(attackTag))
        {
            MMDamage attack = other.GetComponentInParent<MMDamage>();
            GetComponent<ICanTakeDamage>().TakeDamge(attack.damageHit, attack.forceHit, attack.skillType, other.GetComponentInParent<MMInfoCharacter>());
        }
    }
}
