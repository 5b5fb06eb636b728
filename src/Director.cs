/*
 * Runs the day cycle: the welcome letter, a before-open phase, then timed work that starts when
 * the curtains first open. After hours it applies colony events, fades a night overlay, and either
 * starts the next day or ends the game when happiness is low. Room clicks walk the player to a
 * spot and then open the matching panel. Placing a stamp hands the client at the window to
 * ColonyMaintainer and releases them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Director : Singleton<Director> {
    private const float DAY_LENGTH = 120f;

    [SerializeField] private ClockController clock;
    [SerializeField] private CurtainController curtains;
    [SerializeField] private CalloutController playerCallout;
    [SerializeField] private CalloutController clientCallout;
    [SerializeField] private PapersController papersController;
    [SerializeField] private ColonyMapController colonyMapController;
    [SerializeField] private PCController pcController;
    [SerializeField] private WelcomeLetterController welcomeLetterController;
    [SerializeField] private Image nightOverlay;
    [SerializeField] private Text nightOverlayText;
    [SerializeField] private GameOverController gameOver;
    [SerializeField] private ManController playerCharacter;

    public GamePhase currentPhase { get; private set; }
    public int Day { get; private set; }

    /// <summary>
    /// Stops reopening the curtains on the same day from restarting the clock; StartNewDay resets
    /// it.
    /// </summary>
    private bool timeStarted;

    public enum GamePhase {
        WelcomeLetter, BeforeOpen, WorkTime, AfterTime, GameOver
    }

    private void Start() {
        welcomeLetterController.Show();
        currentPhase = GamePhase.WelcomeLetter;
        Day = 0;

        // Subscribed once at start; these handlers drive the transitions into and out of work
        // time.
        curtains.OpenedCurtain += CurtainOpened;
        clock.DayEnded += FinishDay;
    }

    private void Update() {

    }

    public void ClickedRoomClieckable(RoomClickableObject.RoomClickableType type) {
        // Clicks are ignored during the welcome letter, after hours and after game over.
        if (currentPhase != GamePhase.WorkTime && currentPhase != GamePhase.BeforeOpen) {
            return;
        }

        switch (type) {
            case RoomClickableObject.RoomClickableType.ClientWindow:
                playerCharacter.MoveToPosition(-0.57f, () => TryOpenPapers());
                break;

            case RoomClickableObject.RoomClickableType.ColonyMapInRoom:
                playerCharacter.MoveToPosition(-2.22f, () => colonyMapController.Show());
                break;

            case RoomClickableObject.RoomClickableType.PC:
                playerCharacter.MoveToPosition(-4.2f, () => pcController.Show());
                break;

            case RoomClickableObject.RoomClickableType.CurtainButton:
                playerCharacter.MoveToPosition(-0.57f, () => curtains.InvertStatus());
                break;
        }
    }

    private void TryOpenPapers() {
        var client = Singleton<QueueMaintainer>.Instance.ClientAtWindow;

        // The curtain check comes first, so with closed curtains the player is told to open them
        // even when a client is waiting.
        if (curtains.CurrentStatus != CurtainController.CurtainStatus.Opened) {
            playerCallout.ShowAndHide("Open curtains first", 2f);
        } else if (client == null) {
            playerCallout.ShowAndHide("There is no one to serve. Wait for applicants.", 2f);
        } else {
            papersController.Show(client.bio);
        }
    }

    private void StartNewDay() {
        Day++;
        timeStarted = false;
        currentPhase = GamePhase.BeforeOpen;
        Singleton<QueueMaintainer>.Instance.GenerateQueue();
        pcController.LoadColonyStats(Singleton<ColonyMaintainer>.Instance.colony);
    }

    public void StampPlaced(ColonySector sector) {
        var currentClientController = Singleton<QueueMaintainer>.Instance.ClientAtWindow;
        if (currentClientController != null) {
            // Setting the flag lets the client's queue routine leave after its two-second pause.
            currentClientController.RecievedAllocation = true;
            Singleton<ColonyMaintainer>.Instance.AssignNewDweller(sector, currentClientController.bio);
        }

        // Clearing it stops a second stamp from processing the same client again.
        Singleton<QueueMaintainer>.Instance.ClientAtWindow = null;
    }

    public void CurtainOpened() {
        if (!timeStarted) {
            currentPhase = GamePhase.WorkTime;
            timeStarted = true;
            clock.StartTicking(DAY_LENGTH);
        }
    }

    private void FinishDay() {
        colonyMapController.Hide();
        pcController.Hide();
        papersController.Hide();

        // Fire night events for colonyEntities
        Singleton<ColonyMaintainer>.Instance.FireNightEvent();

        // Remove client at widow immediately
        Singleton<QueueMaintainer>.Instance.ClientAtWindow = null;

        // Night events were already applied above, so tonight's events count toward the happiness
        // check at the end of the coroutine.
        StartCoroutine(FinishDayCoroutine());
    }

    private IEnumerator FinishDayCoroutine() {
        currentPhase = GamePhase.AfterTime;
        curtains.Close();
        Singleton<QueueMaintainer>.Instance.DisbandQueue();
        yield return new WaitForSeconds(2f);

        nightOverlay.gameObject.SetActive(true);
        yield return StartCoroutine(SetNightOverlayAlphaCoroutine(true, 2f));

        Singleton<QueueMaintainer>.Instance.DestroyQueue();
        // Shows the upcoming day because Day is only incremented later, in StartNewDay.
        nightOverlayText.text = "Day " + (Day + 1);

        // Wait then fade text and hide overlay
        yield return new WaitForSeconds(1f);

        yield return StartCoroutine(SetNightOverlayAlphaCoroutine(false, 2f));
        nightOverlay.gameObject.SetActive(false);
        
        // END GAME or start new day
        var happiness = Singleton<ColonyMaintainer>.Instance.colony.Happiness;
        // Example: starting 80 with event modifier -30 and the other terms at 0 gives 50, so play
        // continues; 49 would end the game.
        if (happiness < 50) {
            currentPhase = GamePhase.GameOver;
            gameOver.Show(Day, Singleton<ColonyMaintainer>.Instance.colony.Population);
        } else {
            StartNewDay();
        }
    }

    private IEnumerator SetNightOverlayAlphaCoroutine(bool visible, float speed) {
        var currentAlpha = nightOverlay.color.a;
        var targetAlpha = visible ? 1f : 0f;

        // At speed 2 per second, a full fade between 0 and 1 takes half a second.
        while (currentAlpha != targetAlpha) {
            currentAlpha = Mathf.MoveTowards(currentAlpha, targetAlpha, speed * Time.deltaTime);
            SetNightOverlayAlpha(currentAlpha);

            yield return null;
        }
    }

    private void SetNightOverlayAlpha(float value) {
        nightOverlay.color = new Color(nightOverlay.color.r, nightOverlay.color.g, nightOverlay.color.b, value);
    }

    /// <summary>
    /// The first day begins only when the letter closes, which makes Day 1.
    /// </summary>
    public void WelcomeLetterClosed() {
        StartNewDay();
    }
}
