using UnityEngine;

// A panel that UiManager shows and hides.
public class Adreward : MonoBehaviour
{
}
