using UnityEngine;

/// <summary>
/// Walks along x to each destination in turn, falling under gravity as the player does, and tells
/// the spawner it was spawned under once it reaches the last.
/// </summary>
[RequireComponent(typeof(Controller2D))]
public class ZombieMove : MonoBehaviour
{
    [SerializeField] private float speed = 1.0f;
    [SerializeField] private float gravity = -50.0f; //the player's with its defaults
    [SerializeField] private float reachDistance = 0.1f;

    private Vector3[] destinations;
    public Vector3[] Destinations {
        get { return destinations; }
        set { destinations = value; }
    }

    private Controller2D controller;
    private Vector3 velocity;
    private int current; //destination walked to
    private bool goalReached;


    private void Start()
    {
        controller = GetComponent<Controller2D>();
    }


    private void Update()
    {
        if (goalReached) return;

        float distanceX = destinations[current].x - transform.position.x;
        if (Mathf.Abs(distanceX) <= reachDistance)
        {
            if (current == destinations.Length - 1)
            {
                goalReached = true; //calls the spawner once
                transform.parent.GetComponent<ZombieSpawner>().GoalReached();
                return;
            }
            current++;
            distanceX = destinations[current].x - transform.position.x;
        }

        velocity.x = Mathf.Sign(distanceX) * speed;
        if (controller.Collisions.above || controller.Collisions.below)
        {
            velocity.y = 0;
        }
        velocity.y += gravity * Time.deltaTime;

        // Moves every frame, also by zero while paused, so a barrier contact holds.
        controller.Move(velocity * Time.deltaTime);
    }
}
