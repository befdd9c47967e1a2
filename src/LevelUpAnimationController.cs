/*
 * Rebinds its Animator and hides itself so the next showing starts fresh.
 */
using UnityEngine;

public class LevelUpAnimationController : MonoBehaviour
{
    public void animationFinish()
    {
        this.gameObject.GetComponent<Animator>().Rebind();
        this.gameObject.SetActive(false);
    }
}
