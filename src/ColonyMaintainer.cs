/*
 * Owns the colony, builds it from fixed templates at start and decides what happens to each
 * dweller assigned to a sector. AssignNewDweller changes the sector map at once when a dweller is
 * housed or founds a district, and queues the other outcomes as events in a daily list.
 * FireNightEvent applies that list, moves it into history newest first and clears it.
 * CreateNewsFeed turns the history into text.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class ColonyMaintainer : Singleton<ColonyMaintainer> {
    public ColonyEntity colony { get; set; }

    /// <summary>
    /// Every field sector points to the same shared FieldEntity, while each district sector gets
    /// its own DistrictSingleEntity wrapping a shared template.
    /// </summary>
    private Dictionary<string, FieldEntity> possibleFields = new Dictionary<string, FieldEntity>();
    private Dictionary<string, DistrictEntity> possibleDistricts = new Dictionary<string, DistrictEntity>();

    private List<ColonyEvent> historyEvents = new List<ColonyEvent>();
    private List<ColonyEvent> todayEvents = new List<ColonyEvent>();

    private void Awake() {
        possibleFields.Add("bonusGoods", new FieldEntity("bonusGoods", "Metal-rich fields", 2, -1));
        possibleFields.Add("bonusFood", new FieldEntity("bonusFood", "Water-rich fields", -1, 2));

        possibleDistricts.Add("households", new DistrictEntity("households", "Households") { dwellerLimit = 10 });
        possibleDistricts.Add("factory", new DistrictEntity("factory", "Factory") { baseGoodsProduction = 3, dwellerLimit = 5 });
        possibleDistricts.Add("farm", new DistrictEntity("farm", "Farm") { baseFoodProduction = 3, dwellerLimit = 5 });
        // Hospital and police keep the default -1 limit and production, meaning no dweller cap and
        // no output.
        possibleDistricts.Add("hospital", new DistrictEntity("hospital", "Hospital") { isHospital = true });
        possibleDistricts.Add("police", new DistrictEntity("police", "Police office") { isPolice = true });

        colony = GenerateColony();
    }

    private void Update() {

    }

    /// <summary>
    /// Places 17 sectors at distinct random cells out of 60, so GetRandomEmptySector always has
    /// free cells to find here.
    /// </summary>
    private ColonyEntity GenerateColony() {
        var newColony = new ColonyEntity();
        // Add 3 bonus goods fields
        for (var i = 0; i < 3; i++) {
            newColony.sectors.Add(GetRandomEmptySector(newColony), possibleFields["bonusGoods"]);
        }

        // Add 3 bonus food fields
        for (var i = 0; i < 3; i++) {
            newColony.sectors.Add(GetRandomEmptySector(newColony), possibleFields["bonusFood"]);
        }

        // Add 3 normal households
        for (var i = 0; i < 3; i++) {
            newColony.sectors.Add(GetRandomEmptySector(newColony), new DistrictSingleEntity(possibleDistricts["households"]));
        }

        // Add 3 factories
        for (var i = 0; i < 3; i++) {
            newColony.sectors.Add(GetRandomEmptySector(newColony), new DistrictSingleEntity(possibleDistricts["factory"]));
        }

        // Add 3 farms
        for (var i = 0; i < 3; i++) {
            newColony.sectors.Add(GetRandomEmptySector(newColony), new DistrictSingleEntity(possibleDistricts["farm"]));
        }

        // Add 1 hospital
        newColony.sectors.Add(GetRandomEmptySector(newColony), new DistrictSingleEntity(possibleDistricts["hospital"]));

        // Add 1 police office
        newColony.sectors.Add(GetRandomEmptySector(newColony), new DistrictSingleEntity(possibleDistricts["police"]));

        return newColony;
    }

    private ColonySector GetRandomEmptySector(ColonyEntity colony) {
        ColonySector sector;

        // Redraws until it finds a cell not yet in the map, so it depends on at least one free
        // cell existing.
        do {
            sector = ColonySector.NewRandom();
        } while (colony.sectors.ContainsKey(sector));

        return sector;
    }

    public void AssignNewDweller(ColonySector sector, DwellerEntity dwellerData) {
        SectorableEntity sectorEntry = colony.sectors.ContainsKey(sector) ? colony.sectors[sector] : null;

        // A single roll from 0 to 99 is tested against infection, then crime, then business.
        // Example: with infection 10 and crime 20, rolls 0 to 9 count only as infection and 10 to
        // 19 as crime.
        var randomInt = UnityEngine.Random.Range(0, 100);
        if (sectorEntry != null && sectorEntry is DistrictSingleEntity) {
            var districtSingle = (DistrictSingleEntity)sectorEntry;
            // A full district rejects the dweller before any other check, and -1 means no cap.
            // Example: households with limit 10 and 10 dwellers queue NoSpaceInDistrict.
            if (districtSingle.DwellerCount >= districtSingle.origin.dwellerLimit && districtSingle.origin.dwellerLimit != -1) {
                todayEvents.Add(new ColonyEvent(ColonyEventType.NoSpaceInDistrict, sector, dwellerData));
            } else if (randomInt < dwellerData.infectedChance) {
                // An infected dweller sent to a hospital is neither housed nor reported. Elsewhere
                // the infection event empties the whole district at night.
                if (!districtSingle.origin.isHospital) {
                    // BAD!
                    todayEvents.Add(new ColonyEvent(ColonyEventType.InfectionTragedy, sector, dwellerData));
                }
            } else if (randomInt < dwellerData.crimeChance) {
                // A criminal caught by a police sector produces no event and joins no district.
                if (!districtSingle.origin.isPolice) {
                    todayEvents.Add(new ColonyEvent(ColonyEventType.DistrictDestroyed, sector, dwellerData));
                }
            } else if (districtSingle.origin.isPolice && dwellerData.crimeChance <= 0) {
                // A dweller with no crime chance sent to police is still housed there, but the
                // night event lowers happiness.
                districtSingle.dwellers.Add(dwellerData);
                todayEvents.Add(new ColonyEvent(ColonyEventType.NotGuiltyInJail, sector, dwellerData));
            } else if (districtSingle.origin.baseGoodsProduction > 0 && dwellerData.allergicToGoodsProduction) {
                // Allergy only matters for templates with positive production, which are factories
                // and farms; households keep -1 and never trigger it.
                todayEvents.Add(new ColonyEvent(ColonyEventType.AllergicTragedy, sector, dwellerData));
            } else if (districtSingle.origin.baseFoodProduction > 0 && dwellerData.allergicToFoodProduction) {
                todayEvents.Add(new ColonyEvent(ColonyEventType.AllergicTragedy, sector, dwellerData));
            } else {
                districtSingle.dwellers.Add(dwellerData);
            }
        } else {
            // Check if empty sector, district or field
            // if dweller has chance for business
            if (randomInt < dwellerData.businessChance) {
                // is production better than 0
                if (dwellerData.goodsProduction > 0 || dwellerData.foodProduction > 0) {
                    // The district is created immediately, so it counts in today's stats, while
                    // its happiness bonus waits for the night event.
                    todayEvents.Add(new ColonyEvent(ColonyEventType.NewDistrict, sector, dwellerData));

                    string intendedDistrictCode;
                    // Example: goods 2, food 1 gives factory; goods 1, food 1 gives households;
                    // goods 0, food 3 gives farm.
                    if (dwellerData.goodsProduction == dwellerData.foodProduction) {
                        intendedDistrictCode = "households";
                    } else if (dwellerData.goodsProduction > dwellerData.foodProduction) {
                        intendedDistrictCode = "factory";
                    } else {
                        intendedDistrictCode = "farm";
                    }

                    // The founding dweller is not added to the new district's dweller list.
                    var districtEntry = new DistrictSingleEntity(possibleDistricts[intendedDistrictCode]);

                    if (sectorEntry != null && sectorEntry is FieldEntity) {
                        // A district built on a field keeps the field, whose bonus is then added
                        // once per dweller to production.
                        districtEntry.field = (FieldEntity)sectorEntry;

                        // remove field
                        colony.sectors.Remove(sector);
                    }

                    colony.sectors.Add(sector, districtEntry);
                    return;
                }
            }

            todayEvents.Add(new ColonyEvent(ColonyEventType.NewDistrictFailed, sector, dwellerData));
        }
    }

    public string CreateNewsFeed() {
        var result = string.Empty;

        foreach (var colonyEvent in historyEvents) {
            // History is stored newest first, so the latest night's events head the feed.
            result += colonyEvent.ToNewsText() + "\n";
        }

        if (result == string.Empty) {
            result = "News about today are coming tomorrow.";
        }

        return result;
    }

    public void FireNightEvent() {
        foreach (var colonyEvent in todayEvents) {
            colonyEvent.FireEvent();
            // Inserting at index 0 also reverses order within a night, so the last event queued
            // that day is listed first.
            historyEvents.Insert(0, colonyEvent);
        }

        todayEvents.Clear();
    }
}
