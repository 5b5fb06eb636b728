using UnityEngine;

public class DwellerEntity {
    /// <summary>
    /// First name sometimes stated also as "Name", but it can confuse us with
    /// general object.name references
    /// </summary>
    public string firstName;

    /// <summary>
    /// Last name sometimes stated also as "Surname", but it can confuse us with
    /// surname preferences
    /// </summary>
    public string lastName;
    
    /// <summary>
    /// Age of dweller. Values should by ranged between 18-55.
    /// </summary>
    public int age;

    /// <summary>
    /// Sex of dweller, "M" for male
    /// </summary>
    public string sex;

    /// <summary>
    /// Occupation of dweller
    /// </summary>
    public string occupation;

    /// <summary>
    /// Random value -2 and 2 affecting happines rate
    /// To use this value, set: happiness = Random.Range(0, 5) - 2;
    /// </summary>
    public int happiness;

    /// <summary>
    /// Goods production of dweller
    /// To use this value set: goodsProduction = Random.Range(0, 5);
    /// </summary>
    public int goodsProduction;

    /// <summary>
    /// Goods consumption of dweller
    /// To use this value, set: goodsConsumpion = Random.Range(0, 5);
    /// </summary>
    public int goodsConsumpion;

    /// <summary>
    /// Food production of dweller
    /// To use this value set: foodProduction = Random.Range(0, 5);
    /// </summary>
    public int foodProduction;

    /// <summary>
    /// Chance of having a business
    /// To use this value, set: businessChance = Random.Range(0, 100);
    /// </summary>
    public int businessChance;

    /// <summary>
    /// Chance of committing a crime
    /// To use this value, set: crimeChance = Mathf.Clamp(Random.Range(0, 100) - 50, 0, 100);
    /// </summary>
    public int crimeChance;

    /// <summary>
    /// Chance of being infected
    /// To use this value, set: infectedChance = Mathf.Clamp(Random.Range(0, 100) - 50, 0, 100);
    /// </summary>
    public int infectedChance;

    /// <summary>
    /// Is dweller allergic to our goods production?
    /// To use this value, set: allergicToGoodsProduction = Random.Range(0, 100) < 20;
    /// </summary>
    public bool allergicToGoodsProduction;

    /// <summary>
    /// Is dweller allergic to our food? For example fructose for diabetics :)
    /// To use this value, set: allergicToFoodProduction = Random.Range(0, 100) < 20;
    /// </summary>
    public bool allergicToFoodProduction;

    /// <summary>
    /// Init function of DwellerEntity constructor
    /// </summary>
    public DwellerEntity(string firstName, string lastName, string sex) {
        this.sex = sex;
        this.firstName = firstName;
        this.lastName = lastName;

        // init new random stats

        age = UnityEngine.Random.Range(18, 55);

        occupation = "Unemployed";

        // Range(0, 5) gives 0..4, so subtracting 2 yields -2..2 with zero as the neutral value.
        happiness = UnityEngine.Random.Range(0, 5) - 2;

        // Production and consumption stats are 0..4; the analysis treats 4 as the top value.
        goodsProduction = UnityEngine.Random.Range(0, 5);

        goodsConsumpion = UnityEngine.Random.Range(0, 5);

        foodProduction = UnityEngine.Random.Range(0, 5);

        businessChance = UnityEngine.Random.Range(0, 100);

        // Subtracting 50 and clamping makes about half of dwellers score exactly 0; the rest get
        // 1..49.
        crimeChance = UnityEngine.Mathf.Clamp(UnityEngine.Random.Range(0, 100) - 50, 0, 100);

        infectedChance = UnityEngine.Mathf.Clamp(UnityEngine.Random.Range(0, 100) - 50, 0, 100);

        // Roughly a 20% chance, since values 0..19 of 0..99 pass.
        allergicToGoodsProduction = UnityEngine.Random.Range(0, 100) < 20;

        allergicToFoodProduction = UnityEngine.Random.Range(0, 100) < 20;
    }

    /// <summary>
    /// Get full name of the character
    /// </summary>
    /// <returns>Full name of the character</returns>
    public override string ToString() {
        return firstName + " " + lastName;
    }

    /// <summary>
    /// Builds a multi-line text from stats, one sentence per matching threshold; thresholds
    /// overlap, so a value of 4 adds both the "interested" and the "is" lines.
    /// </summary>
    public string GenerateAnalysis() {
        string description = string.Empty;
        // Any sex value other than "M", including null, gets the female wording.
        string subject = (sex == "M") ? "He" : "She";
        string pronoun = (sex == "M") ? "he" : "she";
        string possessive = (sex == "M") ? "his" : "her";

        if (happiness < 0) {
            description += subject + " doesn't like company of other people.\n";
        }

        if (happiness > 0) {
            description += subject + " has a lot of friends on internet.\n";
        }

        if (goodsProduction >= 2) {
            description += subject + " was interested in math during school years.\n";
        }

        if (goodsProduction == 4) {
            description += subject + " is engineer.\n";
        }

        if (foodProduction >= 2) {
            description += subject + " was interested in biology during school years.\n";
        }

        if (foodProduction == 4) {
            description += subject + " is biologist.\n";
        }

        if (goodsConsumpion >= 3) {
            description += subject + " is used to spending money.\n";
        }

        if (businessChance < 20) {
            description += subject + " doesn't know anything about business.\n";
        }

        if (businessChance > 60) {
            description += subject + " had  " + possessive + "  own little business on Earth.\n";
        }

        if (businessChance > 85) {
            description += subject + " is typical businessman.\n";
        }

        // Only a nonzero chance counts, which matches the clamp to 0 in the constructor.
        if (crimeChance > 0) {
            description += subject + " has criminal records - at least some road tickets.\n";
        }

        if (infectedChance > 0) {
            description += subject + " easly catches infections.\n";
        }

        if (allergicToGoodsProduction) {
            description += subject + " used to claim that " + pronoun + " should avoid factories.\n";
        }

        if (allergicToFoodProduction) {
            description += subject + " has few food alergies.\n";
        }

        // Returned when no threshold matched, so the result is never empty.
        if (description == string.Empty) {
            description = "Nothing interesting about this person.";
        }

        return description;
    }
}
