/*
 * Slides the curtain vertically between closed and opened heights in a coroutine, opening slowly
 * and closing fast, and tracks a four-state status. Starting a movement stops the previous one.
 * The transitional status is set at once and the final status on arrival. OpenedCurtain fires only
 * when an opening movement completes, which the Director uses to start the work clock.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CurtainController : MonoBehaviour {

    public System.Action OpenedCurtain;

    public CurtainStatus CurrentStatus { get; private set; }

    public enum CurtainStatus {
        Closed,
        Opened,
        Closing,
        Opening
    }

    private const float CLOSED_VERTICAL_POSITION = 1.99f;
    private const float OPENED_VERTICAL_POSITION = 3.33f;
    private const float CLOSING_SPEED = 3f;
    private const float OPENING_SPEED = 0.8f;

    private Coroutine moveCoroutine;

    private void Start() {
        CurrentStatus = CurtainStatus.Closed;
    }

    private IEnumerator MoveToVerticalPositionCoroutine(float targetYPosition, float speed, CurtainStatus finalStatus) {
        var currentPosition = transform.position;
        var targetPosition = currentPosition;
        targetPosition.y = targetYPosition;

        // MoveTowards returns the target exactly once it is within one step, so the loop ends.
        while (currentPosition != targetPosition) {
            currentPosition = Vector3.MoveTowards(currentPosition, targetPosition, speed * Time.deltaTime);
            transform.position = currentPosition;
            yield return null;
        }

        CurrentStatus = finalStatus;

        if (finalStatus == CurtainStatus.Opened && OpenedCurtain != null) {
            OpenedCurtain();
        }
    }

    public void Open() {
        if (moveCoroutine != null) {
            StopCoroutine(moveCoroutine);
        }

        CurrentStatus = CurtainStatus.Opening;
        moveCoroutine = StartCoroutine(MoveToVerticalPositionCoroutine(OPENED_VERTICAL_POSITION, OPENING_SPEED, CurtainStatus.Opened));
    }

    public void Close() {
        if (moveCoroutine != null) {
            StopCoroutine(moveCoroutine);
        }

        CurrentStatus = CurtainStatus.Closing;
        moveCoroutine = StartCoroutine(MoveToVerticalPositionCoroutine(CLOSED_VERTICAL_POSITION, CLOSING_SPEED, CurtainStatus.Closed));
    }

    public void InvertStatus() {
        // A curtain in motion reverses from its present height, because each new movement starts
        // from the current position.
        if (CurrentStatus == CurtainStatus.Closed || CurrentStatus == CurtainStatus.Closing) {
            Open();
        } else if (CurrentStatus == CurtainStatus.Opened || CurrentStatus == CurtainStatus.Opening) {
            Close();
        }
    }
}
