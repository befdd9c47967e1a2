/*
 * Holds an enemy's fire and damage flags. Awake saves its start height and its child Animator,
 * both hit methods clear the damage flag with different death triggers, and reset returns it to x
 * = 1 at that height.
 */
using UnityEngine;

public class SimpleEnemy : MonoBehaviour
{
    private bool _isFire;
    private bool _isDamage;
    private float enemyY;
    private Animator ani;
    public int difficulty;

    private void Awake()
    {
        _isFire = false;
        // The damage flag starts on; enemyHit and enemyDamage turn it off until reset.
        _isDamage = true;
        enemyY = this.transform.position.y;
        ani = this.GetComponentInChildren<Animator>();
    }

    public void enemyHit()
    {
        _isDamage = false;
        ani.SetTrigger("deadAni1");
    }
    public void enemyDamage()
    {
        _isDamage = false;
        ani.SetTrigger("deadAni3");
    }

    public void reset()
    {
        this.transform.position = new Vector2(1, enemyY);
        _isFire = false;
        _isDamage = true;
    }
    public void OnFire()
    {
        _isFire = true;
    }

    public bool isFire
    {
        get { return _isFire; }
    }

    public bool isDamage
    {
        get { return _isDamage; }
    }
}
