/*
 * Shows a map of the colony's sectors as a panel over a dark overlay. Show rebuilds the map before
 * activating the panel and overlay, so each opening reflects the current colony, while Hide only
 * deactivates them. ReloadMap destroys the tiles it created last time, then creates one tile per
 * entry in ColonyMaintainer.Instance.colony.sectors.
 */
using System.Collections.Generic;
using UnityEngine;

public class ColonyMapController : MonoBehaviour {
    [SerializeField] GameObject darkOverlay;
    [SerializeField] GameObject createdDisctrictsFolder;
    [SerializeField] ColonyMapDistrictController districtPrefab;
    List<ColonyMapDistrictController> createdDisctricts = new List<ColonyMapDistrictController>();

    public void Show() {
        ReloadMap();
        gameObject.SetActive(true);
        darkOverlay.SetActive(true);
    }

    public void Hide() {
        gameObject.SetActive(false);
        darkOverlay.SetActive(false);
    }

    void ReloadMap() {
        foreach (ColonyMapDistrictController go in createdDisctricts) {
            Destroy(go.gameObject);
        }
        createdDisctricts.Clear();

        foreach (KeyValuePair<ColonySector, SectorableEntity> entry in ColonyMaintainer.Instance.colony.sectors) {
            ColonyMapDistrictController distGO = Instantiate(districtPrefab);
            distGO.transform.SetParent(createdDisctrictsFolder.transform, false);
            // Tiles sit on a 60-unit grid with rows going downward, so column 2, row 3 lands at
            // (120, -180).
            distGO.GetComponent<RectTransform>().anchoredPosition = new Vector2(entry.Key.Column * 60, entry.Key.Row * -60);
            distGO.SetImage(entry.Value.codename);
            if (entry.Value is DistrictSingleEntity) {
                DistrictSingleEntity district = (DistrictSingleEntity) entry.Value;
                // The fill is dwellers over limit, so 3 of 10 gives 0.3. The value -1 hides the
                // bar for districts without a limit and for anything that is not a district.
                distGO.SetFill(district.origin.HasDwellerLimit ? ((float)district.DwellerCount / district.origin.dwellerLimit) : -1);
            } else {
                distGO.SetFill(-1);
            }
            createdDisctricts.Add(distGO);
        }
    }
}
