using System.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Builds the example's scene and hands applicants of known stats to its colony.
/// </summary>
public static class Colony {
    public static ColonyMaintainer Start() {
        OfficeScene.Build();
        return ColonyMaintainer.Instance;
    }

    /// <summary>
    /// An applicant whom no roll can touch: no chances, production, consumption or allergy.
    /// </summary>
    public static DwellerEntity Applicant() {
        return new DwellerEntity("John", "Smith", "M") {
            happiness = 0, goodsProduction = 0, goodsConsumpion = 0, foodProduction = 0, businessChance = 0,
            crimeChance = 0, infectedChance = 0, allergicToGoodsProduction = false, allergicToFoodProduction = false,
        };
    }

    public static ColonySector SectorOf(this ColonyMaintainer maintainer, string codename) {
        return maintainer.colony.sectors.First(entry => entry.Value.codename == codename).Key;
    }

    public static DistrictSingleEntity DistrictAt(this ColonyMaintainer maintainer, ColonySector sector) {
        return (DistrictSingleEntity)maintainer.colony.sectors[sector];
    }
}

public static class Office {
    public static OfficeScene Play(params string[] commands) {
        var scene = OfficeScene.Build();
        foreach (var command in commands) {
            scene.Execute(command);
        }
        return scene;
    }

    /// <summary>
    /// Day 1 with the curtains open and the first applicant at the window.
    /// </summary>
    public static OfficeScene Opened() {
        return Play("letter", "click curtain", "wait 2");
    }
}
