/*
 * Moves a body by an amount without letting it pass vertically through Platform colliders. Move
 * fans vertical rays across the box's width at the destination x, cuts the vertical step short at
 * the nearest hit and records whether the hit was above or below. The horizontal part of the move
 * is applied without any check.
 */
using UnityEngine;

/// <summary>
/// Moves a body with a BoxCollider2D by an amount, casting rays from its top or bottom edge so it
/// stops on colliders of layer Platform.
/// </summary>
public class Controller2D : MonoBehaviour
{
    const float skinWidth = .015f;
    public int verticalRayCount = 3;
    public CollisionInfo collisions;
    BoxCollider2D boxCollider;

    public struct CollisionInfo
    {
        public bool above, below;
    }

    void Awake()
    {
        boxCollider = GetComponent<BoxCollider2D>();
    }

    public void Move(Vector2 moveAmount)
    {
        collisions = new CollisionInfo();
        // A zero vertical move counts as downward, so a resting body still probes skinWidth below
        // and keeps collisions.below true.
        float directionY = moveAmount.y > 0 ? 1 : -1;
        float rayLength = Mathf.Abs(moveAmount.y) + skinWidth;
        Vector2 half = boxCollider.size / 2;
        Vector3 position = transform.position;
        for (int i = 0; i < verticalRayCount; i++)
        {
            // The rays span the width, inset by skinWidth: with width 1 and three rays the offsets
            // are -0.485, 0 and 0.485. The divisor is verticalRayCount - 1, so there must be at
            // least two rays.
            float x = position.x + moveAmount.x - half.x + skinWidth + i * (boxCollider.size.x - 2 * skinWidth) / (verticalRayCount - 1);
            Vector2 rayOrigin = new Vector2(x, position.y + directionY * (half.y - skinWidth));
            RaycastHit2D hit = Physics2D.Raycast(rayOrigin, Vector2.up * directionY, rayLength, 1 << LayerMask.NameToLayer("Platform"));
            if (hit)
            {
                moveAmount.y = (hit.distance - skinWidth) * directionY;
                // Shrinking rayLength to this hit means later rays only count nearer hits.
                rayLength = hit.distance;
                collisions.below = directionY == -1;
                collisions.above = directionY == 1;
            }
        }
        transform.position = position + moveAmount;
    }
}
