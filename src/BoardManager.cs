using UnityEngine;

/// <summary>
/// The moving background of the arena.
/// </summary>
public class BoardManager : MonoBehaviour
{
    public Animator backgroundAni;

    public void stopMoveBackground()
    {
        backgroundAni.speed = 0f;
    }

    public void reset()
    {
        backgroundAni.Rebind();
        backgroundAni.speed = 1f;
    }
}
