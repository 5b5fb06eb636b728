/*
 * Holds the colony's base stats and its sector map, and derives totals on every read. Food, goods,
 * population and dweller happiness add up the contributions of each district in the map and skip
 * every other kind of sector entry. Overall happiness combines the starting value, the event
 * modifier and the supply ratios, so changes to sectors or dwellers take effect at once.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>Stores city stats and sectors</summary>
public class ColonyEntity {
    public string name = "Loremips";

    public int basePopulation = 20;

    public int baseFoodProduction = 10;
    public int baseFoodUsage = 10;

    public int baseGoodsProduction = 10;
    public int baseGoodsUsage = 10;

    public int startingHappiness = 80;
    public int happinessEventModifier = 0;

    /// <summary>
    /// Keyed by ColonySector, whose Equals and GetHashCode compare row and column, so separate
    /// sector objects for the same cell find the same entry.
    /// </summary>
    public Dictionary<ColonySector, SectorableEntity> sectors = new Dictionary<ColonySector, SectorableEntity>();

    public int FoodProduction {
        get {
            var foodProduction = baseFoodProduction;
            foreach (var colonyEntry in sectors) {
                if (colonyEntry.Value is DistrictSingleEntity) {
                    foodProduction += ((DistrictSingleEntity)colonyEntry.Value).FoodProduction;
                }
            }

            return foodProduction;
        }
    }

    public int FoodUsage {
        get {
            var foodUsage = baseFoodUsage;
            foreach (var colonyEntry in sectors) {
                if (colonyEntry.Value is DistrictSingleEntity) {
                    foodUsage += ((DistrictSingleEntity)colonyEntry.Value).FoodConsumpion;
                }
            }

            return foodUsage;
        }
    }

    public int GoodsProduction {
        get {
            var goodsProduction = baseGoodsProduction;
            foreach (var colonyEntry in sectors) {
                if (colonyEntry.Value is DistrictSingleEntity) {
                    goodsProduction += ((DistrictSingleEntity)colonyEntry.Value).GoodsProduction;
                }
            }

            return goodsProduction;
        }
    }

    public int GoodsUsage {
        get {
            var goodsUsage = baseGoodsUsage;
            foreach (var colonyEntry in sectors) {
                if (colonyEntry.Value is DistrictSingleEntity) {
                    goodsUsage += ((DistrictSingleEntity)colonyEntry.Value).GoodsConsumpion;
                }
            }

            return goodsUsage;
        }
    }

    /// <summary>
    /// Example: start 80, summed dweller happiness 30 giving 3, modifier -2, goods and food
    /// balanced at 0 each: 80 + 3 - 2 + 0 + 0 = 81.
    /// </summary>
    public int Happiness { get { return startingHappiness + PeopleHappiness + happinessEventModifier + GoodsHappiness + FoodHappiness; } }
    public int PeopleHappiness {
        get {
            var peopleHappiness = 0;
            foreach (var colonyEntry in sectors) {
                if (colonyEntry.Value is DistrictSingleEntity) {
                    peopleHappiness += ((DistrictSingleEntity)colonyEntry.Value).Happiness;
                }
            }

            // Integer division truncates toward zero, so a sum of 19 contributes 1 and -19
            // contributes -1.
            return peopleHappiness /10;
        }
    }
    public int GoodsHappiness {
        // Production equal to usage gives 0 and half of usage gives -25. Example: 15 / 10 gives
        // 1.5 * 50 - 50 = 25, which is clamped to 10, so a surplus adds at most 10.
        get { return Mathf.Clamp((int) (((float)GoodsProduction / GoodsUsage) * 50 - 50), -100, 10 ); }
    } 
    public int FoodHappiness {
        get { return Mathf.Clamp((int)(((float)FoodProduction / FoodUsage) * 50 - 50), -100, 10); }
    }

    public int Population {
        get {
            var pop = basePopulation;
            foreach (var colonyEntry in sectors) {
                if (colonyEntry.Value is DistrictSingleEntity) {
                    pop += ((DistrictSingleEntity)colonyEntry.Value).DwellerCount;
                }
            }

            return pop;
        }
    }
}
