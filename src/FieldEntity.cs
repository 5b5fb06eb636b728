/*
 * Holds a sector entity with a field name and goods and food production bonuses, all set once by
 * the constructor along with the inherited codename.
 */
using UnityEngine;

public class FieldEntity : SectorableEntity {
    public string fieldName;
    public int bonusGoodsProduction;
    public int bonusFoodProduction;

    public FieldEntity(string codename, string fieldName, int bonusGoodsProduction, int bonusFoodProduction) {
        this.codename = codename;
        this.fieldName = fieldName;
        this.bonusGoodsProduction = bonusGoodsProduction;
        this.bonusFoodProduction = bonusFoodProduction;
    }
}
