/*
 * Shows and hides the welcome letter panel together with the dark overlay.
 */
using UnityEngine;

public class WelcomeLetterController : MonoBehaviour {
    [SerializeField] GameObject darkOverlay;

    public void Show() {
        gameObject.SetActive(true);
        darkOverlay.SetActive(true);
    }

    public void Hide() {
        gameObject.SetActive(false);
        darkOverlay.SetActive(false);
    }
}
