/*
 * Draws one map tile: SetImage loads an image prefab from Resources by codename and instantiates
 * it under the tile, and SetFill sets the fill bar or hides it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ColonyMapDistrictController : MonoBehaviour {
    Image image;
    [SerializeField] Image fill;

    public void SetImage(string name) {
        Image prefab = Resources.Load<Image>("MapDisctrictImages/" + name);
        image = Instantiate(prefab);
        image.transform.SetParent(this.transform, false);
    }

    public void SetFill(float fillAmount) {
        // Once -1 hides the bar's parent, later calls only set the amount and never show it again.
        if (fillAmount == -1) {
            fill.transform.parent.gameObject.SetActive(false);
        } else {
            fill.fillAmount = fillAmount;
        }
    }
}
