/*
 * Represents one placed district: a shared template plus its own dweller list and an optional
 * field. Production, consumption and happiness are summed from these on each read, and
 * ColonyEntity adds those values into the colony totals.
 */
using System.Collections.Generic;

public class DistrictSingleEntity : SectorableEntity {
    public DistrictEntity origin;
    public FieldEntity field;

    public List<DwellerEntity> dwellers = new List<DwellerEntity>();

    public DistrictSingleEntity(DistrictEntity origin) {
        this.origin = origin;
        codename = origin.codename;
    }

    public int DwellerCount { get { return dwellers.Count; } }

    public int GoodsProduction {
        get {
            var production = origin.baseGoodsProduction;
            // A base of -1 marks a district that does not produce this resource, so its dwellers
            // add nothing.
            if (production == -1) return 0;

            var fieldBonus = field != null ? field.bonusGoodsProduction : 0;
            foreach (var dweller in dwellers) {
                // The field bonus counts once per dweller. Example: factory base 3 with two
                // dwellers producing 1 each, on a field with goods bonus 2, gives 3 + 3 + 3 = 9.
                production += dweller.goodsProduction + fieldBonus;
            }
            return production;
        }
    }

    public int GoodsConsumpion {
        get {
            var hunger = 0;
            if (origin.isPolice) return 0;

            foreach (var dweller in dwellers) {
                hunger += dweller.goodsConsumpion;
            }
            return hunger;
        }
    }

    public int FoodProduction {
        get {
            var production = origin.baseFoodProduction;
            if (production == -1) return 0;

            var fieldBonus = field != null ? field.bonusFoodProduction : 0;
            foreach (var dweller in dwellers) {
                production += dweller.foodProduction + fieldBonus;
            }
            return production;
        }
    }

    public int FoodConsumpion {
        get {
            // How much do they eat
            return dwellers.Count * 2;
        }
    }

    public int Happiness {
        get {
            var happiness = 0;
            foreach (var dweller in dwellers) {
                happiness += dweller.happiness;
            }
            return happiness;
        }
    }
}
