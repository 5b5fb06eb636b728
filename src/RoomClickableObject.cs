/*
 * Makes a room object clickable and lets it glow. A click reports the object's type to Director,
 * and pointer enter and exit fade a glow sprite's alpha up or down. On start the glow blinks
 * twice. Every fade runs as a coroutine that changes only the alpha of the glow renderer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class RoomClickableObject : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler {
    public enum RoomClickableType {
        ClientWindow,
        PC,
        ColonyMapInRoom,
        CurtainButton,
    }

    public RoomClickableType targetType;

    [SerializeField] GameObject glowObject;
    Coroutine glowingCoroutine;
    SpriteRenderer glowRenderer;

    public void OnPointerClick(PointerEventData eventData) {
        Director.Instance.ClickedRoomClieckable(targetType);
    }

    public void OnPointerEnter(PointerEventData eventData) {
        // Stopping all coroutines, the welcome blink included, keeps two fades from fighting over
        // the alpha. The new fade then starts from the current alpha.
        if (glowingCoroutine != null) {
            StopAllCoroutines();
        }

        glowingCoroutine = StartCoroutine(SetGlowStatusCoroutine(true, 2f));
    }

    public void OnPointerExit(PointerEventData eventData) {
        if (glowingCoroutine != null) {
            StopAllCoroutines();
        }

        glowingCoroutine = StartCoroutine(SetGlowStatusCoroutine(false, 2f));
    }

    void Start() {
        glowRenderer = glowObject.GetComponent<SpriteRenderer>();
        SetGlowAlpha(0f);
        glowingCoroutine = StartCoroutine(WelcomeGlowCoroutine());
    }

    IEnumerator WelcomeGlowCoroutine() {
        yield return StartCoroutine(SetGlowStatusCoroutine(true, 1f));
        yield return StartCoroutine(SetGlowStatusCoroutine(false, 1f));
        yield return StartCoroutine(SetGlowStatusCoroutine(true, 1f));
        yield return StartCoroutine(SetGlowStatusCoroutine(false, 1f));
    }

    IEnumerator SetGlowStatusCoroutine(bool glowing, float speed) {
        float targetAlpha = glowing ? 1f : 0f;
        float currentAlpha = glowRenderer.color.a;

        while (currentAlpha != targetAlpha) {
            // MoveTowards lands exactly on the target, so the loop ends. At speed 2, a full fade
            // from 0 to 1 takes half a second.
            currentAlpha = Mathf.MoveTowards(currentAlpha, targetAlpha, speed * Time.deltaTime);
            SetGlowAlpha(currentAlpha);
            yield return null;
        }
    }

    void SetGlowAlpha(float value) {
        glowRenderer.color = new Color(glowRenderer.color.r, glowRenderer.color.g, glowRenderer.color.b, value);
    }
}
