/*
 * Moves a delayed projectile in a straight line at a set angle, spawns a hit effect on contact and
 * removes itself when it hits a platform. A spawner calls SetInitInfoBullet, which hides the
 * sprite, disables the collider and schedules BulletStart. BulletStart shows the projectile,
 * starts its movement and hands the stored skill type to the ISetDamage component on the same
 * object. OnTriggerEnter2D reacts to hits until WaitDestroyObject disables the collider and
 * destroys the object.
 */
using UnityEngine;

public class KungfuPlayer_1007_Bullet : MonoBehaviour
{
    /// <summary>
    /// Instantiated at the contact point on every trigger hit that is not filtered out.
    /// </summary>
    public GameObject hit_Effect_Prefab;
    public SpriteRenderer obj_role;
    private SkillType skillType;
    float rotateZ;
    float speed;
    float timeDelayStart;
    BoxCollider2D boxCollider2D;
    bool isFaceRight = true;
    /// <summary>
    /// Gates movement in Update; it is false until BulletStart runs and is set back to false on a
    /// platform hit.
    /// </summary>
    bool isStartBullet;
    // Start is called before the first frame update

    void Awake()
    {
        boxCollider2D = GetComponent<BoxCollider2D>();
    }
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (isStartBullet)
        {
            Vector3 pos = gameObject.transform.position;
            // Advances by speed units on each Update call along rotateZ; at an angle of 0 only x
            // grows, and at 90 only y grows.
            pos.x += Mathf.Cos(Mathf.Deg2Rad * rotateZ) * speed;
            pos.y += Mathf.Sin(Mathf.Deg2Rad * rotateZ) * speed;
            gameObject.transform.position = pos;
        }

    }

    public void SetInitInfoBullet(SkillType _skillType,bool _isFaceRight, float _rotateZ, float _speed, float _timeDelayStart)
    {
        isFaceRight = _isFaceRight;
        skillType = _skillType;
        rotateZ = _rotateZ;
        if (!_isFaceRight)
        {
            // Mirrors the angle for a left-facing shooter: 30 becomes -210, whose cosine is about
            // -0.87 and sine 0.5, so x flips while y keeps its sign.
            rotateZ = -180 - _rotateZ;
        }
        speed = _speed;
        gameObject.transform.rotation = Quaternion.Euler(0, 0, rotateZ);
        // The collider and sprite stay off during the start delay, so the projectile neither hits
        // nor shows before BulletStart.
        this.boxCollider2D.enabled = false;
        this.obj_role.gameObject.SetActive(false);
        timeDelayStart = _timeDelayStart;
        Invoke("BulletStart", timeDelayStart);
    }

    public void BulletStart()
    {
        this.boxCollider2D.enabled = true;
        this.obj_role.gameObject.SetActive(true);
        isStartBullet = true;
        // Requires a component implementing ISetDamage on this object, whose damage is then set
        // from the skill type stored at setup.
        GetComponent<ISetDamage>().SetDamgeSkillType(skillType);
    }

    public void OnTriggerEnter2D(Collider2D collision)
    {

        if (collision.gameObject.layer == LayerMask.NameToLayer("Player") ||
            collision.gameObject.layer == LayerMask.NameToLayer("AttackPlayer") ||
            collision.gameObject.layer == LayerMask.NameToLayer("Enemy") ||
            collision.gameObject.layer == LayerMask.NameToLayer("AttackEnemy") ||
            collision.gameObject.layer == LayerMask.NameToLayer("Obstruct"))
        {
            return;
        }
        Vector3 pos = Vector3.zero;
        pos.z = 100;
        // Places the effect half the collider's width ahead of the centre along the travel
        // direction; a width of 2 at angle 0 gives x + 1.
        pos.x = gameObject.transform.position.x + (this.boxCollider2D.size.x / 2) * Mathf.Cos(Mathf.Deg2Rad * rotateZ);
        if (!isFaceRight)
        {
            pos.x = gameObject.transform.position.x + (this.boxCollider2D.size.x / 2) * Mathf.Cos(Mathf.Deg2Rad * rotateZ);
        }
        pos.y = gameObject.transform.position.y + (this.boxCollider2D.size.x / 2) * Mathf.Sin(Mathf.Deg2Rad * rotateZ);
        GameObject obj_effect = Instantiate(hit_Effect_Prefab, Vector3.zero, Quaternion.identity);
        if (this.transform.tag.Equals("AttackEnemy"))
        {
            Config.AddTagRecursively(obj_effect.transform, "AttackEnemy", 21);
        }
        // The computed point is then assigned as the local position under the shared effect
        // container.
        obj_effect.gameObject.transform.parent = GameScreen.Instance.EffectTransform;
        obj_effect.gameObject.transform.localPosition = pos;
        Vector3 newScale = obj_effect.gameObject.transform.localScale;
        if (!isFaceRight)
        {
            // Mirrors the effect horizontally for a left-facing shot.
            obj_effect.gameObject.transform.localScale = new Vector3(-newScale.x, newScale.y, newScale.z);
        }
        // Only this case stops the projectile; other accepted layers get an effect while the
        // projectile keeps flying.
        if (collision.gameObject.layer == LayerMask.NameToLayer("Platform") || collision.gameObject.layer == LayerMask.NameToLayer("Obstruct"))
        {
            isStartBullet = false;
            WaitDestroyObject();
        }        
    }

    public void WaitDestroyObject()
    {
        // Turning off the collider stops further triggers during the 0.1 second before
        // destruction.
        this.boxCollider2D.enabled = false;
        Destroy(this.gameObject, 0.1f);
    }
}
