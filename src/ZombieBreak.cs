/*
 * Tracks whether this zombie is pushing against a barrier, using the side collision flags of its
 * Controller2D. On the first frame of side contact it stores the hit BarrierBehaviour and
 * increments its Mult once. ZombieDamage clears OnBarrier and decrements the same barrier.
 */
using UnityEngine;

public class ZombieBreak : MonoBehaviour {
    bool onBarrier = false;
    BarrierBehaviour barrier;

    Controller2D controller;

    public bool OnBarrier {
        set { onBarrier = value; }
        get { return onBarrier; }
    }
    public BarrierBehaviour Barrier {
        get { return barrier; }
    }

    void Start() {
        controller = GetComponent<Controller2D>();
    }

    void Update() {
        if(controller.Collisions.left || controller.Collisions.right) {
            if (onBarrier == false) {
                onBarrier = true;
                barrier = controller.HitCollider.gameObject.GetComponent<BarrierBehaviour>();
                barrier.Mult++;
            }
        } else if (!controller.Collisions.left || !controller.Collisions.right) {
            if (onBarrier) onBarrier = false;
        }
    }
}
