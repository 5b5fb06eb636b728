using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A speech bubble that shows a text for a while.
/// </summary>
public class CalloutController : MonoBehaviour {
    [SerializeField] private Text bubble;

    private Coroutine hideCoroutine;

    /// <summary>
    /// A new call replaces the text and restarts the time.
    /// </summary>
    public void ShowAndHide(string text, float seconds) {
        if (hideCoroutine != null) {
            StopCoroutine(hideCoroutine);
        }

        bubble.text = text;
        bubble.gameObject.SetActive(true);
        hideCoroutine = StartCoroutine(HideCoroutine(seconds));
    }

    private IEnumerator HideCoroutine(float seconds) {
        yield return new WaitForSeconds(seconds);
        bubble.gameObject.SetActive(false);
    }
}
