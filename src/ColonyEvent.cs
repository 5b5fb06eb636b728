/*
 * Records one colony incident with its sector, the dweller involved and the day it was created.
 * FireEvent applies the effect to the shared colony, mostly by shifting the happiness event
 * modifier; destruction also removes the sector and infection empties its dwellers. ToNewsText
 * renders the matching headline. ColonyMaintainer queues these during the day and fires them at
 * night.
 */
using System.Collections.Generic;
using UnityEngine;

public class ColonyEvent {

    public ColonyEvent(ColonyEventType type, ColonySector sector, DwellerEntity dweller) {
        Type = type;
        Sector = sector;
        Dweller = dweller;
        // Fixed at creation, so an event queued during work time reports that day even though it
        // fires at night.
        Day = Singleton<Director>.Instance.Day;
    }

    public ColonyEventType Type { get; set; }
    public ColonySector Sector { get; set; }
    public DwellerEntity Dweller { get; set; }
    public int Day { get; set; }

    public void FireEvent() {
        var colony = Singleton<ColonyMaintainer>.Instance.colony;
        switch (Type) {
            case ColonyEventType.NewDistrict:
                colony.happinessEventModifier += 1;
                break;
            case ColonyEventType.NewDistrictFailed:
                colony.happinessEventModifier -= 1;
                break;
            case ColonyEventType.DistrictDestroyed:
                // Removing the entry leaves an empty sector, which AssignNewDweller treats as a
                // place to found a new district.
                if (colony.sectors.ContainsKey(Sector)) {
                    colony.sectors.Remove(Sector);
                }
                colony.happinessEventModifier -= 5;
                break;
            case ColonyEventType.AllergicTragedy:
                colony.happinessEventModifier -= 1;
                break;
            case ColonyEventType.InfectionTragedy:
                // The ContainsKey check covers a sector already removed earlier in the same night,
                // for example by a DistrictDestroyed event.
                if (colony.sectors.ContainsKey(Sector)) {
                    ((DistrictSingleEntity) colony.sectors[Sector]).dwellers.Clear();
                }
                colony.happinessEventModifier -= 5;
                break;
            case ColonyEventType.NotGuiltyInJail:
                colony.happinessEventModifier -= 1;
                break;
            case ColonyEventType.NoSpaceInDistrict:
                colony.happinessEventModifier -= 1;
                break;
            default:
                break;
        }
    }

    public string ToNewsText() {
        switch (Type) {
            case ColonyEventType.NewDistrict:
                // In every case, {0} is the sector, {1} the dweller and {2} the day the event was
                // created.
                return string.Format("[Day {2}] New district created in sector {0} by {1}. People are celebrating!", Sector, Dweller.ToString(), Day);
            case ColonyEventType.NewDistrictFailed:
                return string.Format("[Day {2}] {1} tried to form new district in sector {0} but buncrupted. Who allowed him to do this?", Sector, Dweller.ToString(), Day);
            case ColonyEventType.DistrictDestroyed:
                return string.Format("[Day {2}] Dangerous villain {1} entered district in sector{0} and completly destroyed it!", Sector, Dweller.ToString(), Day);
            case ColonyEventType.AllergicTragedy:
                return string.Format("[Day {2}] Our friend - {1} - died because of allergy to substance in sector {0}. Why was he directed to work there?", Sector, Dweller.ToString(), Day);
            case ColonyEventType.InfectionTragedy:
                return string.Format("[Day {2}] Dangerous infection brought to our colony by {1} killed everybody in sector {0}!", Sector, Dweller.ToString(), Day);
            case ColonyEventType.NotGuiltyInJail:
                return string.Format("[Day {2}] Why not guilty poeple like {1}, without any criminal record, are going to jail?!", Sector, Dweller.ToString(), Day);
            case ColonyEventType.NoSpaceInDistrict:
                return string.Format("[Day {2}] Number of people living and working in sector {0} was too big and caused death of {1}.", Sector, Dweller.ToString(), Day);
            default:
                // Unknown types give an empty string, which CreateNewsFeed still appends with a
                // newline.
                return string.Empty;
        }
    }
}
