/*
 * Names the kinds of events the colony can record, one value each.
 */
using UnityEngine;

public enum ColonyEventType {
    NewDistrict,
    NewDistrictFailed,
    DistrictDestroyed,
    AllergicTragedy,
    InfectionTragedy,
    NotGuiltyInJail,
    NoSpaceInDistrict,
}
