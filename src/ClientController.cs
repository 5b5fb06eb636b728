/*
 * Walks a queued client to the service window and registers it with QueueMaintainer as the client
 * at the window. It then waits until RecievedAllocation is set elsewhere, pauses two seconds and
 * walks the client out of the office.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ClientController : ManController {
    private const float CLIENT_WINDOW_X_POSITION = 2.5f;
    private const float OUT_OF_OFFICE_POSITION = 30f;

    public bool RecievedAllocation { get; set; }
    public DwellerEntity bio { get; set; }

    private Coroutine currentTask;

    public void StartQueueOrders() {
        RecievedAllocation = false;
        currentTask = StartCoroutine(QueueCoroutine());
    }

    public IEnumerator QueueCoroutine() {
        yield return MoveToPosition(CLIENT_WINDOW_X_POSITION);
        Singleton<QueueMaintainer>.Instance.ClientAtWindow = this;

        while(!RecievedAllocation) {
            yield return null;
        }

        yield return new WaitForSeconds(2f);
        yield return MoveToPosition(OUT_OF_OFFICE_POSITION);
    }

    public void GoHome() {
        // Stopping all coroutines ends QueueCoroutine, so the queue routine cannot resume after
        // the client is sent home.
        StopAllCoroutines();
        MoveToPosition(OUT_OF_OFFICE_POSITION);
    }
}
