/*
 * Runs the papers panel, where a dweller's bio is shown and a sector is stamped. Show(dweller)
 * records the dweller as CurrentDweller and fills in the bio. PlaceStamp reports the typed sector
 * to Director and hides the panel 1.5 seconds later, clearing CurrentDweller first. Hide also
 * removes the stamp and empties the sector input, ready for the next dweller.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PapersController : MonoBehaviour {
    [SerializeField] GameObject darkOverlay;
    [SerializeField] InputField sectorInput;
    [SerializeField] GameObject stamp;
    [SerializeField] Text lastNameValue;
    [SerializeField] Text firstNameValue;
    [SerializeField] Text ageValue;
    [SerializeField] Text sexValue;
    [SerializeField] Text occupationValue;
    public DwellerEntity CurrentDweller { get; private set; }

    public void Show(DwellerEntity dweller) {
        LoadDwellerBio(dweller);
        Show();
    }

    public void Show() {
        gameObject.SetActive(true);
        darkOverlay.SetActive(true);
    }

    public void Hide() {
        gameObject.SetActive(false);
        darkOverlay.SetActive(false);
        stamp.SetActive(false);
        sectorInput.text = string.Empty;
    }

    public void PlaceStamp() {
        // With an empty input the panel stays open and nothing is reported.
        if (string.IsNullOrEmpty(sectorInput.text)) {
            return;
        }
        stamp.SetActive(true);
        Director.Instance.StampPlaced(ColonySector.New(sectorInput.text));
        StartCoroutine(HideWithDelay(1.5f));
    }

    public void CheckValue() {
        // Input that ColonySector.Validate rejects is wiped, so a later PlaceStamp sees an empty
        // string and does nothing.
        if (!ColonySector.Validate(sectorInput.text)) {
            sectorInput.text = string.Empty;
        }
    }

    IEnumerator HideWithDelay(float delay) {
        yield return new WaitForSeconds(delay);
        CurrentDweller = null;
        Hide();
    }

    void LoadDwellerBio(DwellerEntity dweller) {
        CurrentDweller = dweller;
        lastNameValue.text = dweller.lastName;
        firstNameValue.text = dweller.firstName;
        ageValue.text = dweller.age.ToString();
        sexValue.text = dweller.sex;
        occupationValue.text = dweller.occupation;
    }
}
