using System.Collections;
using UnityEngine;

/// <summary>
/// A man walking along x; he queues behind a man ahead of him who stands or walks his way, and
/// passes one walking toward him.
/// </summary>
public class ManController : MonoBehaviour {
    private const float WALKING_SPEED = 3f;
    private const float QUEUE_DISTANCE = 1.5f;

    private Coroutine walkCoroutine;
    // 1 or -1 while on his way, waiting included; 0 once he stands.
    private float walkingDirection;

    /// <summary>
    /// Replaces the previous walk, whose onArrived no longer fires.
    /// </summary>
    public Coroutine MoveToPosition(float x, System.Action onArrived = null) {
        if (walkCoroutine != null) {
            StopCoroutine(walkCoroutine);
        }

        walkCoroutine = StartCoroutine(MoveToPositionCoroutine(x, onArrived));
        return walkCoroutine;
    }

    private IEnumerator MoveToPositionCoroutine(float x, System.Action onArrived) {
        walkingDirection = x > transform.position.x ? 1f : -1f;

        while (transform.position.x != x) {
            var position = transform.position;
            var nextX = Mathf.MoveTowards(position.x, x, WALKING_SPEED * Time.deltaTime);
            if (!IsBlockedAt(nextX)) {
                position.x = nextX;
                transform.position = position;
            }
            yield return null;
        }

        walkingDirection = 0f;
        if (onArrived != null) {
            onArrived();
        }
    }

    private bool IsBlockedAt(float x) {
        foreach (var other in FindObjectsOfType<ManController>()) {
            var distanceAhead = (other.transform.position.x - x) * walkingDirection;
            if (other != this && other.walkingDirection != -walkingDirection && distanceAhead >= 0f && distanceAhead < QUEUE_DISTANCE) {
                return true;
            }
        }
        return false;
    }
}
