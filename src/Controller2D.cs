using UnityEngine;

/// <summary>
/// Own 2D character controller. Casts rays from the box collider, inset by a skin, against
/// collisionMask and shortens each move to the nearest hit.
/// </summary>
[RequireComponent(typeof(BoxCollider2D))]
public class Controller2D : MonoBehaviour
{
    [SerializeField] private LayerMask collisionMask;
    [SerializeField] private float skinWidth = 0.015f;
    [SerializeField] private int rayCount = 4; //rays per side

    public struct CollisionInfo
    {
        public bool above, below;
        public bool left, right;
    }

    private CollisionInfo collisions;
    public CollisionInfo Collisions {
        get { return collisions; }
    }

    private Collider2D hitCollider; //last collider hit on the left or right
    public Collider2D HitCollider {
        get { return hitCollider; }
    }

    private BoxCollider2D box;
    private float faceDirection = 1; //last horizontal direction moved


    private void Awake()
    {
        box = GetComponent<BoxCollider2D>();
    }


    public void Move(Vector3 velocity)
    {
        collisions = new CollisionInfo();
        Bounds inner = box.bounds;
        inner.Expand(skinWidth * -2);

        // With no horizontal move the rays look the way last faced, so a paused body keeps its contact.
        if (velocity.x != 0) faceDirection = Mathf.Sign(velocity.x);
        float edgeX = faceDirection > 0 ? inner.max.x : inner.min.x;
        RaycastHit2D hit = Cast(new Vector2(edgeX, inner.min.y), new Vector2(edgeX, inner.max.y), new Vector2(faceDirection, 0), ref velocity.x);
        if (hit)
        {
            collisions.left = faceDirection < 0;
            collisions.right = faceDirection > 0;
            hitCollider = hit.collider;
        }

        // Downwards when still, so standing on the ground keeps below set.
        float directionY = velocity.y > 0 ? 1 : -1;
        float edgeY = directionY > 0 ? inner.max.y : inner.min.y;
        hit = Cast(new Vector2(inner.min.x + velocity.x, edgeY), new Vector2(inner.max.x + velocity.x, edgeY), new Vector2(0, directionY), ref velocity.y);
        if (hit)
        {
            collisions.above = directionY > 0;
            collisions.below = directionY < 0;
        }

        transform.Translate(velocity);
    }


    // Casts rayCount rays from start to end along direction, reaching a skin past the move so that
    // a body resting a skin away still touches, and cuts move short at the nearest hit.
    private RaycastHit2D Cast(Vector2 start, Vector2 end, Vector2 direction, ref float move)
    {
        RaycastHit2D nearest = new RaycastHit2D();
        float length = Mathf.Abs(move) + 2 * skinWidth;
        for (int i = 0; i < rayCount; i++)
        {
            Vector2 origin = start + (end - start) * (i / (rayCount - 1.0f));
            RaycastHit2D hit = Physics2D.Raycast(origin, direction, length, collisionMask);
            if (hit)
            {
                length = hit.distance;
                nearest = hit;
            }
        }
        if (nearest)
        {
            move = Mathf.Min(Mathf.Abs(move), length - skinWidth) * (direction.x + direction.y); //direction is a unit axis
        }
        return nearest;
    }
}
