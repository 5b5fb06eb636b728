/*
 * Advances a day timer by frame time while ticking and turns the clock hand one full clockwise
 * turn per day. It raises DayEnded once when the length passed to StartTicking is reached;
 * StartTicking must run first.
 */
using UnityEngine;

public class ClockController : MonoBehaviour {
    public float CurrectTime { get; private set; }
    public float CurrentProgress { get { return CurrectTime / dayLength; } }

    [SerializeField]
    private Transform clockHand;

    private float dayLength;
    private bool isTicking;

    public System.Action DayEnded;

    private void Start() {

    }

    private void Update() {
        if (isTicking) {
            CurrectTime += Time.deltaTime;

            if (CurrectTime >= dayLength) {
                // Reset before the callback, so the hand is redrawn at the start position after
                // the day ends.
                CurrectTime = 0f;
                isTicking = false;

                if (DayEnded != null) {
                    DayEnded();
                }
            }

            SetHandProgress(CurrentProgress);
        }
    }

    public void StartTicking(float dayLength) {
        isTicking = true;
        this.dayLength = dayLength;
        CurrectTime = 0f;
    }

    private void SetHandProgress(float progress) {
        clockHand.localRotation = Quaternion.Euler(0f, 0f, CurrentProgress * (-360f));
    }
}
