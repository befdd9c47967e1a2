using UnityEngine;

public class UiSorting : MonoBehaviour
{
    /// <summary>
    /// A sorting layer name set in the Inspector; Start does nothing with it.
    /// </summary>
    public string sortingLayerName;

    // Start is called before the first frame update
    void Start()
    {
        
    }
}
