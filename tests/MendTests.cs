/*
 * Three checks on colony rules, each on a fresh colony from Colony.Start with neutral applicants:
 * a field's food bonus counted per dweller, people happiness taken from the dwellers' happiness
 * rather than their consumption, and no happiness penalty for a criminal placed at the police.
 */
using Xunit;

public class MendTests {
    [Fact]
    public void FarmOnWaterRichFieldGainsTheFieldsFoodBonusPerDweller() {
        var maintainer = Colony.Start();
        var field = maintainer.SectorOf("bonusFood");
        var founder = Colony.Applicant();
        // A business chance of 100 and food 2 let the founder turn the water-rich field into a
        // district.
        founder.businessChance = 100;
        founder.foodProduction = 2;
        maintainer.AssignNewDweller(field, founder);
        var before = maintainer.colony.FoodProduction;

        var farmer = Colony.Applicant();
        farmer.foodProduction = 1;
        maintainer.AssignNewDweller(field, farmer);

        // The farmer adds his own food 1 and the field's bonus of 2.
        Assert.Equal(before + 1 + 2, maintainer.colony.FoodProduction);
    }

    [Fact]
    public void PeopleHappinessSumsTheDwellersHappinessNotTheirConsumption() {
        var maintainer = Colony.Start();
        var households = maintainer.SectorOf("households");
        for (var i = 0; i < 5; i++) {
            var dweller = Colony.Applicant();
            dweller.happiness = 2;
            dweller.goodsConsumpion = 4;
            maintainer.AssignNewDweller(households, dweller);
        }

        // Five dwellers of happiness 2 sum to 10, as the ten of happiness 1 do in RuleTests, and
        // give the same 1; their consumption of 4 each plays no part.
        Assert.Equal(1, maintainer.colony.PeopleHappiness);
    }

    [Fact]
    public void ApplicantWithACriminalRecordAtThePoliceIsNoNotGuiltyNews() {
        var maintainer = Colony.Start();
        var convict = Colony.Applicant();
        convict.crimeChance = 1;
        maintainer.AssignNewDweller(maintainer.SectorOf("police"), convict);
        // A clean applicant at the police brings the Why not guilty news in RuleTests; one with a
        // crimeChance of 1 must leave the modifier at 0.
        maintainer.FireNightEvent();

        Assert.Equal(0, maintainer.colony.happinessEventModifier);
    }
}
