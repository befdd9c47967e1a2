/*
 * Forwards reset calls to the SimpleEnemy on this object or a parent.
 */
using UnityEngine;

public class SimpleEnemyAnimation : MonoBehaviour {

    SimpleEnemy simEnemy;
    void Awake()
    {
        simEnemy = GetComponentInParent<SimpleEnemy>();
    }

    public void reset()
    {
        simEnemy.reset();
    }
}
