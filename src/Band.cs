/*
 * Unity component that deactivates its object or flashes its first child Text between white and
 * red while the object stays active.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class Band : MonoBehaviour {

    public virtual void hide() {
        gameObject.SetActive(false);
    }

    public void txtBlink() {
        StartCoroutine(txtBlinkCoroutine());
    }

    IEnumerator txtBlinkCoroutine() {
        Text t = GetComponentInChildren<Text>();
        // Each cycle takes 0.4 seconds and runs at least once.
        do {
            t.color = Color.white;
            yield return new WaitForSeconds(0.2f);
            t.color = Color.red;
            yield return new WaitForSeconds(0.2f);
        } while(gameObject.activeSelf);
    }
}
