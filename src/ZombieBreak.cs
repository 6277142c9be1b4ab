using UnityEngine;

public class ZombieBreak : MonoBehaviour {
    bool onBarrier = false;
    BarrierBehaviour barrier;

    Controller2D trController;

    public bool OnBarrier {
        set { onBarrier = value; }
        get { return onBarrier; }
    }
    public BarrierBehaviour Barrier {
        get { return barrier; }
    }

    void Start() {
        trController = GetComponent<Controller2D>();
    }

    /// <summary>
    /// Counts this zombie on a barrier once per contact, raising its Mult by one on first side
    /// contact.
    /// </summary>
    void Update() {
        if(trController.Collisions.left || trController.Collisions.right) {
            if (onBarrier == false) {
                onBarrier = true;
                barrier = trController.HitCollider.gameObject.GetComponent<BarrierBehaviour>();
                barrier.Mult++;
            }
        } else if (!trController.Collisions.left || !trController.Collisions.right) {
            if (onBarrier) onBarrier = false;
        }
    }
}
