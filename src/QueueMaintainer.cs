/*
 * Manages the line of clients for a day. GenerateQueue creates DAILY_CUSTOMERS clients, gives each
 * a newly generated dweller bio and starts its queue orders. DisbandQueue sends the clients still
 * alive home, and DestroyQueue destroys them and empties the list.
 */
using System.Collections.Generic;
using UnityEngine;

public class QueueMaintainer : Singleton<QueueMaintainer> {
    static int DAILY_CUSTOMERS = 20;

    [SerializeField] ClientController clientPrefab;
    List<ManController> peopleInQueue = new List<ManController>();
    public ClientController ClientAtWindow { get; set; }

    void Start() {
    }

    void Update() {
    }

    public void GenerateQueue() {
        for (int i = 0; i < DAILY_CUSTOMERS; i++) {
            ClientController client = Instantiate(clientPrefab);
            // Clients line up 2 units apart starting at x 7.5, so the 20th one stands at 45.5.
            client.transform.position = new Vector3(7.5f + i * 2, 0);
            client.bio = DwellerGenerator.Instance.GenerateNewDweller();
            client.StartQueueOrders();
            peopleInQueue.Add(client);
        }
    }

    public void DisbandQueue() {
        foreach(ClientController go in peopleInQueue) {
            if (go != null) {
                go.GoHome();
            }
        }
    }

    public void DestroyQueue() {
        foreach (ClientController go in peopleInQueue) {
            if (go != null) {
                Destroy(go.gameObject);
            }
        }
        peopleInQueue.Clear();
    }
}
