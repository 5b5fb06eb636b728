/*
 * Writes the given day count and population into their text fields, then shows the game-over panel
 * and the dark overlay.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameOverController : MonoBehaviour {
    [SerializeField] GameObject darkOverlay;
    [SerializeField] Text daysValue;
    [SerializeField] Text populationValue;

    public void Show(int days, int population) {
        daysValue.text = days.ToString();
        populationValue.text = population.ToString();
        gameObject.SetActive(true);
        darkOverlay.SetActive(true);
    }
    
}
