/*
 * Each test builds a fresh colony with Colony.Start and places applicants made from the neutral
 * Colony.Applicant with chosen stats, so a chance of 100 makes its roll happen and every stat left
 * alone stays out of it. Placements go through AssignNewDweller, and FireNightEvent then turns the
 * day's recorded events into news and happiness changes. Within a test all steps share one colony,
 * so earlier steps change the state later ones see. Outcomes are read from the colony's sector
 * map, its totals and the text of CreateNewsFeed.
 */
using System.Linq;
using Xunit;

/// <summary>
/// The rules the jobs rest on: an applicant's fate, the night's events and the colony's totals.
/// </summary>
public class RuleTests {
    /// <summary>
    /// Assigns the applicant, then runs the night: "housed" if he was housed, then the news that
    /// the night brought.
    /// </summary>
    static string Fate(ColonyMaintainer maintainer, ColonySector sector, DwellerEntity applicant) {
        // The feed is taken before and after, so a night with no news leaves it unchanged and the
        // result carries only the housed part; otherwise the first line is the newest headline, as
        // the feed lists newest first.
        var newsBefore = maintainer.CreateNewsFeed();
        maintainer.AssignNewDweller(sector, applicant);
        // Checked before the night, which can remove dwellers; an empty sector, a field or a
        // refused applicant all leave housed false.
        var housed = maintainer.colony.sectors.TryGetValue(sector, out var entry) && entry is DistrictSingleEntity district && district.dwellers.Contains(applicant);
        maintainer.FireNightEvent();
        var news = maintainer.CreateNewsFeed();
        return (housed ? "housed " : string.Empty) + (news == newsBefore ? string.Empty : news.Split('\n')[0]);
    }

    /// <summary>
    /// Every stat but those named keeps Colony.Applicant's neutral value, so one call sets up one
    /// roll.
    /// </summary>
    static DwellerEntity Applicant(int infected = 0, int crime = 0, bool goodsAllergy = false, bool foodAllergy = false) {
        var applicant = Colony.Applicant();
        applicant.infectedChance = infected;
        applicant.crimeChance = crime;
        applicant.allergicToGoodsProduction = goodsAllergy;
        applicant.allergicToFoodProduction = foodAllergy;
        return applicant;
    }

    [Fact]
    public void ApplicantsFateInADistrict() {
        var maintainer = Colony.Start();
        var households = maintainer.SectorOf("households");
        var factory = maintainer.SectorOf("factory");
        var farm = maintainer.SectorOf("farm");
        var hospital = maintainer.SectorOf("hospital");
        var police = maintainer.SectorOf("police");

        Assert.Equal("housed ", Fate(maintainer, households, Applicant()));
        // A goods allergy matters only where goods are made: the farm houses such an applicant,
        // while the factory's result carries allergy news.
        Assert.Equal("housed ", Fate(maintainer, farm, Applicant(goodsAllergy: true)));
        Assert.Contains("allergy", Fate(maintainer, factory, Applicant(goodsAllergy: true)));
        Assert.Contains("allergy", Fate(maintainer, farm, Applicant(foodAllergy: true)));
        // An infected applicant is neither housed nor news at the hospital, but brings infection
        // news in the households.
        Assert.Equal(string.Empty, Fate(maintainer, hospital, Applicant(infected: 100)));
        Assert.Contains("infection", Fate(maintainer, households, Applicant(infected: 100)));
        // A criminal at the police is neither housed nor news, while a clean one is housed and
        // sets off the Why not guilty headline, stamped Day 0 here.
        Assert.Equal(string.Empty, Fate(maintainer, police, Applicant(crime: 100)));
        Assert.StartsWith("housed [Day 0] Why not guilty", Fate(maintainer, police, Applicant()));
        // The households already hold the first applicant, so the ten added straight to the list,
        // past AssignNewDweller, make eleven before the next one gets "was too big".
        maintainer.DistrictAt(households).dwellers.AddRange(Enumerable.Range(0, 10).Select(i => Applicant()));
        Assert.Contains("was too big", Fate(maintainer, households, Applicant()));
        Assert.Contains("villain", Fate(maintainer, factory, Applicant(crime: 100)));
    }

    [Fact]
    public void ApplicantsFateInAnEmptySectorOrAField() {
        var maintainer = Colony.Start();
        var sectors = maintainer.colony.sectors;
        // Free grid sectors: i from 0 to 59 gives New(i / 10, i % 10), so 23 gives New(2, 3), kept
        // only if the colony does not hold it.
        var empty = Enumerable.Range(0, 60).Select(i => ColonySector.New(i / 10, i % 10)).Where(s => !sectors.ContainsKey(s)).ToList();
        var field = maintainer.SectorOf("bonusGoods");

        var idle = Applicant();
        idle.goodsProduction = 3;
        // An applicant with goods but no business chance only tries to found a district in an
        // empty sector.
        Assert.Contains("tried to form new district in sector " + empty[0], Fate(maintainer, empty[0], idle));
        var founder = Applicant();
        founder.businessChance = 100;
        // Even a business chance of 100 fails with no production, and the field stays a
        // FieldEntity.
        Assert.Contains("tried to form", Fate(maintainer, field, founder));
        Assert.IsType<FieldEntity>(sectors[field]);

        // Production picks the district type in these three cases: equal goods and food make
        // households, more goods a factory, more food a farm. empty[goods] puts each on a free
        // sector other than empty[0], so (3, 1) goes to empty[3].
        foreach (var (goods, food, codename) in new[] { (2, 2, "households"), (3, 1, "factory"), (1, 3, "farm") }) {
            founder.goodsProduction = goods;
            founder.foodProduction = food;
            maintainer.AssignNewDweller(empty[goods], founder);
            Assert.Equal(codename, sectors[empty[goods]].codename);
        }
        // On a field the founder, left at goods 1 and food 3 by the loop, creates a district that
        // keeps the field, still coded bonusGoods.
        Assert.Contains("New district created in sector " + field, Fate(maintainer, field, founder));
        Assert.Equal("bonusGoods", maintainer.DistrictAt(field).field.codename);
    }

    [Fact]
    public void NightFiresTheDaysEventsOnceNewestFirst() {
        var maintainer = Colony.Start();
        var colony = maintainer.colony;
        var factory = maintainer.SectorOf("factory");
        var farm = maintainer.SectorOf("farm");
        // The farm houses the clean applicant but not the infected one, and the factory keeps its
        // district until the night.
        maintainer.AssignNewDweller(farm, Applicant());
        maintainer.AssignNewDweller(farm, Applicant(infected: 100));
        maintainer.AssignNewDweller(factory, Applicant(crime: 100));
        maintainer.AssignNewDweller(maintainer.SectorOf("police"), Applicant());
        Assert.True(colony.sectors.ContainsKey(factory));
        Assert.Equal(1, maintainer.DistrictAt(farm).DwellerCount);

        // Two nights in a row: each event fires only once, so the second night changes nothing the
        // asserts see.
        maintainer.FireNightEvent();
        maintainer.FireNightEvent();

        // After the villain and infection events the factory sector is gone and the farm has no
        // dwellers.
        Assert.False(colony.sectors.ContainsKey(factory));
        Assert.Equal(0, maintainer.DistrictAt(farm).DwellerCount);
        // The three events add -11 in all, not the -22 that firing them twice would give.
        Assert.Equal(-5 - 5 - 1, colony.happinessEventModifier);
        // Headlines run newest first, the reverse of the order the applicants came in, and the
        // empty fourth entry means no further headline follows the three.
        var news = maintainer.CreateNewsFeed().Split('\n');
        Assert.Contains("not guilty", news[0]);
        Assert.Contains("villain", news[1]);
        Assert.Contains("infection", news[2]);
        Assert.Equal(string.Empty, news[3]);
    }

    [Fact]
    public void ColonyTotalsAddTheDistrictsAndHappinessAddsItsParts() {
        var maintainer = Colony.Start();
        var colony = maintainer.colony;
        // The new colony's food made and used, goods made and used, population and happiness, the
        // same figures JobTests reads on the PC.
        Assert.Equal((19, 10, 19, 10, 20, 100), (colony.FoodProduction, colony.FoodUsage, colony.GoodsProduction, colony.GoodsUsage, colony.Population, colony.Happiness));

        var worker = Applicant();
        worker.goodsProduction = 2;
        worker.foodProduction = 1;
        worker.goodsConsumpion = 3;
        maintainer.AssignNewDweller(maintainer.SectorOf("factory"), worker);
        var prisoner = Applicant();
        prisoner.goodsConsumpion = 4;
        maintainer.AssignNewDweller(maintainer.SectorOf("police"), prisoner);
        var households = maintainer.SectorOf("households");
        for (var i = 0; i < 10; i++) {
            var dweller = Applicant();
            dweller.happiness = 1;
            maintainer.AssignNewDweller(households, dweller);
        }

        // Twelve newcomers raise population from 20 to 32 and food used from 10 to 34, 2 each.
        // Goods made gain only the worker's 2, goods used only his 3 and not the prisoner's 4, and
        // the worker's food 1 adds nothing to food made at the factory.
        Assert.Equal((19, 34, 21, 13, 32), (colony.FoodProduction, colony.FoodUsage, colony.GoodsProduction, colony.GoodsUsage, colony.Population));
        // The ten households dwellers of happiness 1 sum to 10 and give PeopleHappiness 1.
        Assert.Equal((-22, 10, 1, 69), (colony.FoodHappiness, colony.GoodsHappiness, colony.PeopleHappiness, colony.Happiness));
    }
}
