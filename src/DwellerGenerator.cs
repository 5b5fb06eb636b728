/*
 * Builds random dwellers from a names text asset that is loaded once in Awake. Each line is read
 * as first name, last name and sex separated by commas, and lines with fewer than three fields are
 * skipped. The sex column picks which first-name list receives the entry, while every accepted
 * line adds its last name. Generation picks a sex with equal odds, then a first name for that sex
 * and an independent last name.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

public class DwellerGenerator : Singleton<DwellerGenerator> {
    [SerializeField] private TextAsset namesRawData;

    private List<string> maleFirstNames = new List<string>();
    private List<string> femaleFirstNames = new List<string>();
    private List<string> lastNames = new List<string>();

    private void Awake() {
        LoadNames();
    }

    private void LoadNames() {
        // https://answers.unity.com/questions/1405903/read-a-csvtext-file.html
        var array = Regex.Split(namesRawData.text, "\r?\n|\r");

        foreach (var item in array) {
            var lineArray = item.Split(new char[] { ',' });
            if (lineArray.Length < 3) {
                continue;
            }

            if (lineArray[2] == "Male") {
                maleFirstNames.Add(lineArray[0]);
            } else if (lineArray[2] == "Female") {
                femaleFirstNames.Add(lineArray[0]);
            }

            lastNames.Add(lineArray[1]);
        }
    }

    public DwellerEntity GenerateNewDweller() {
        var sex = Random.Range(0, 2) == 0 ? "M" : "F";
        var firstName = sex == "M" ? maleFirstNames[Random.Range(0, maleFirstNames.Count)] : femaleFirstNames[Random.Range(0, femaleFirstNames.Count)];
        var lastName = lastNames[Random.Range(0, lastNames.Count)];

        return new DwellerEntity(firstName, lastName, sex);
    }
}
