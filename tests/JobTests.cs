/*
 * Each test builds a fresh office scene and drives it with text commands through Execute, such as
 * letter, click, type, stamp, tab, close, hover, leave and wait N. Each command, look included,
 * returns the scene as lines of the form "Object/Child: value", which the asserts search. The
 * letter shown at start has to be dismissed with the letter command before the day's work begins,
 * so most tests start with it or with Office.Play and Office.Opened. The tests also read and
 * change ColonyMaintainer.Instance, QueueMaintainer.Instance, Director.Instance and the clients
 * from FindObjectsOfType, which is shared state, and parallel test runs are disabled for the
 * assembly.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// One test a job of the game, played through the example's scene and its commands.
/// </summary>
public class JobTests {
    [Fact]
    public void StartShowsTheLetterThenDayOneBringsTwentyApplicantsAndTheNewColonysStats() {
        var scene = OfficeScene.Build();
        Assert.Contains("Letter/Text: Welcome", scene.Execute("look"));

        scene.Execute("letter");
        scene.Execute("click pc");
        scene.Execute("wait 1");

        // Dismissing the letter starts day 1, which creates the twenty applicant clients.
        Assert.Equal(20, UnityEngine.Object.FindObjectsOfType<ClientController>().Length);
        var look = scene.Execute("look");
        Assert.DoesNotContain("Letter/Text", look);
        // These match the starting totals RuleTests reads from the colony directly; the newline
        // added below makes each value match a whole line, so "Population: 20" cannot pass on a
        // line reading "Population: 200".
        foreach (var line in new[] { "Colony: Loremips", "Population: 20", "Food made: 19", "Food used: 10", "Goods made: 19", "Goods used: 10", "Happiness: 100%" }) {
            Assert.Contains("Computer/" + line + "\n", look);
        }
    }

    [Fact]
    public void CurtainButtonOpensTheCurtainsAndStartsTheClockThenClosesThem() {
        // With the letter still up, clicking the curtain leaves it at y 1.99, the height it also
        // returns to when closed.
        var scene = Office.Play("click curtain", "wait 2");
        Assert.Contains("Curtains: y 1.99\n", scene.Execute("look"));

        scene.Execute("letter");
        scene.Execute("click curtain");
        scene.Execute("wait 2");
        var look = scene.Execute("look");
        // Once the letter is gone the same click raises the curtains to y 3.33, moves the phase to
        // WorkTime and moves the clock hand off 0 degrees within two seconds.
        Assert.Contains("Curtains: y 3.33\n", look);
        Assert.Equal(Director.GamePhase.WorkTime, Director.Instance.currentPhase);
        Assert.DoesNotContain("Clock: hand at 0 degrees", look);

        // A second click closes them, and the output of that click already shows y 1.99.
        Assert.Contains("Curtains: y 1.99\n", scene.Execute("click curtain"));
    }

    [Fact]
    public void WindowAsksForOpenCurtainsThenOpensTheFirstApplicantsPapers() {
        var scene = Office.Play("letter");
        // With the letter gone but the curtains closed, the window answers with a callout instead
        // of papers.
        Assert.Contains("Player/Callout/Bubble: Open curtains first\n", scene.Execute("click window"));

        scene.Execute("click curtain");
        scene.Execute("wait 2");
        // Two seconds after opening, the first client found is the one at the window, and his
        // papers must show his own bio.
        var first = UnityEngine.Object.FindObjectsOfType<ClientController>()[0];
        Assert.Same(first, QueueMaintainer.Instance.ClientAtWindow);
        var papers = scene.Execute("click window");
        Assert.Contains("Papers/Last name: " + first.bio.lastName + "\n", papers);
        Assert.Contains("Papers/First name: " + first.bio.firstName + "\n", papers);
        Assert.Contains("Papers/Sex: " + first.bio.sex + "\n", papers);
    }

    [Fact]
    public void StampHousesTheApplicantClosesThePapersAndTheNextStepsUp() {
        var scene = Office.Opened();
        var clients = UnityEngine.Object.FindObjectsOfType<ClientController>();
        // The client at the window gets the neutral applicant, so no allergy, infection or crime
        // roll can turn him away.
        clients[0].bio = Colony.Applicant();
        var households = ColonyMaintainer.Instance.SectorOf("households");
        scene.Execute("click window");

        // K3 is an invalid sector: stamping it clears the Sector field to [] and puts no stamp on
        // the papers.
        scene.Execute("type K3");
        scene.Execute("stamp");
        Assert.Contains("Papers/Sector: []\n", scene.Execute("look"));
        Assert.DoesNotContain("Papers/Stamp", scene.Execute("look"));
        // The valid sector is typed number first and in lower case, so a sector B3 would be typed
        // 3b, which ColonySector.New also accepts.
        scene.Execute("type " + households.Column + households.RowLetter.ToLower());
        Assert.Contains("Papers/Stamp: APPROVED\n", scene.Execute("stamp"));
        // Three seconds later the households district counts one dweller, the papers are closed,
        // he has walked past x 2.5 and the next client stands at the window.
        scene.Execute("wait 3");

        Assert.Equal(1, ColonyMaintainer.Instance.DistrictAt(households).DwellerCount);
        Assert.DoesNotContain("Papers/", scene.Execute("look"));
        Assert.True(clients[0].transform.position.x > 2.5f);
        Assert.Same(clients[1], QueueMaintainer.Instance.ClientAtWindow);
    }

    [Fact]
    public void PCAnalyzesTheApplicantWhosePapersAreOpenAndShowsOneTabAtATime() {
        var scene = Office.Opened();
        // The Analyze tab works on the applicant whose papers are open, so his bio is read first
        // and his papers are opened before the PC.
        var applicant = QueueMaintainer.Instance.ClientAtWindow.bio;
        scene.Execute("click window");
        scene.Execute("click pc");
        scene.Execute("wait 1");

        var analyze = scene.Execute("tab 2");
        Assert.Contains("Computer/Analyze/Name: [" + applicant.firstName + " " + applicant.lastName + "]\n", analyze);
        // The expected analysis is GenerateAnalysis with its trailing newlines cut and the rest
        // joined by " | ", so "a\nb\n" reads "a | b".
        Assert.Contains("Computer/Analyze/Analysis: " + applicant.GenerateAnalysis().TrimEnd('\n').Replace("\n", " | ") + "\n", analyze);
        Assert.DoesNotContain("Not found", analyze);
        // Tabs 0, 1 and 2 are Help, News and Analyze, and each switch must leave only that tab's
        // lines in the look.
        for (var tab = 0; tab < 3; tab++) {
            scene.Execute("tab " + tab);
            var look = scene.Execute("look");
            Assert.Equal(tab == 0, look.Contains("Computer/Help/"));
            Assert.Equal(tab == 1, look.Contains("Computer/News/"));
            Assert.Equal(tab == 2, look.Contains("Computer/Analyze/"));
        }
        // Closing the PC removes every Computer/ line, tabs included.
        scene.Execute("close pc");
        Assert.DoesNotContain("Computer/", scene.Execute("look"));
    }

    [Fact]
    public void MapShowsOneTilePerSectorWithItsImageAndFill() {
        var scene = Office.Play("letter");
        var maintainer = ColonyMaintainer.Instance;
        // Housing one dweller directly gives the households tile a fill above zero, so the fill
        // value is really checked.
        maintainer.AssignNewDweller(maintainer.SectorOf("households"), Colony.Applicant());
        scene.Execute("click map");

        var look = scene.Execute("look");
        foreach (var entry in maintainer.colony.sectors) {
            // Tiles are laid 60 units apart, column to the right and row downward, so column 3 of
            // row 2 sits at (180, -120).
            var tile = "Colony map/Tiles/Tile(Clone) at (" + entry.Key.Column * 60 + ", " + -entry.Key.Row * 60 + ")/";
            Assert.Contains(tile + entry.Value.codename + "(Clone): ", look);
            var district = entry.Value as DistrictSingleEntity;
            // Only a district with a dweller limit has a bar, filled to dwellers over limit, so 1
            // of 10 would read 0.1; every other tile gets -1, meaning no Bar/Fill line may appear.
            // InvariantCulture keeps the decimal point a dot on any machine.
            var fill = district != null && district.origin.HasDwellerLimit ? (float)district.DwellerCount / district.origin.dwellerLimit : -1;
            Assert.Equal(fill != -1, look.Contains(tile + "Bar/Fill: fill " + fill.ToString(System.Globalization.CultureInfo.InvariantCulture) + ","));
        }
        // Counts every line under Colony map/Tiles/ except bar lines, which must come to 17 for
        // this colony.
        Assert.Equal(17, look.Split('\n').Count(line => line.StartsWith("Colony map/Tiles/") && !line.Contains("/Bar/")));
        scene.Execute("close map");
        Assert.DoesNotContain("Colony map/", scene.Execute("look"));
    }

    [Fact]
    public void GlowBlinksAtStartAndFollowsThePointer() {
        var scene = OfficeScene.Build();
        // One second after start the PC glow is fully visible, and five seconds after start it is
        // off.
        Assert.Contains("PC/Glow: glow alpha 1\n", scene.Execute("wait 1"));
        Assert.Contains("PC/Glow: glow alpha 0\n", scene.Execute("wait 4"));

        // Pointing at the PC lights the glow and leaving it turns the glow off.
        Assert.Contains("PC/Glow: glow alpha 1\n", scene.Execute("hover pc"));
        Assert.Contains("PC/Glow: glow alpha 0\n", scene.Execute("leave pc"));
    }

    [Fact]
    public void DayEndFiresItsEventsAndBeginsTheNextDayOrEndsTheGame() {
        var scene = Office.Opened();
        // The neutral applicant is sent to the first grid sector the colony does not hold, where
        // with no production he can only try to found a district; i from 0 to 59 gives New(i / 10,
        // i % 10), so 23 gives New(2, 3).
        var applicant = QueueMaintainer.Instance.ClientAtWindow.bio = Colony.Applicant();
        var empty = Enumerable.Range(0, 60).Select(i => ColonySector.New(i / 10, i % 10)).First(s => !ColonyMaintainer.Instance.colony.sectors.ContainsKey(s));
        scene.Execute("click window");
        scene.Execute("type " + empty);
        scene.Execute("stamp");
        // The PC is open when the day ends, and the night output must show its Colony panel
        // hidden.
        scene.Execute("click pc");
        var dayOne = UnityEngine.Object.FindObjectsOfType<ClientController>();

        // The output of every one-second step is kept, so that anything shown only for part of the
        // 125 seconds, such as the night screen, is still caught.
        var night = string.Concat(Enumerable.Range(0, 125).Select(second => scene.Execute("wait 1")));
        Assert.Contains("Computer/Colony: (hidden)\n", night);
        Assert.Contains("Curtains: y 1.99\n", night);
        Assert.Contains("Night/Text: Day 2\n", night);
        Assert.Equal(2, Director.Instance.Day);
        // Day 2 brings twenty clients on top of day 1's.
        Assert.Equal(20, UnityEngine.Object.FindObjectsOfType<ClientController>().Except(dayOne).Count());
        Assert.Equal(99, ColonyMaintainer.Instance.colony.Happiness);
        scene.Execute("click pc");
        scene.Execute("wait 1");
        // The failed founding on day 1 shows in the News tab with its day stamp.
        Assert.Contains("Computer/News/Feed: [Day 1] " + applicant + " tried to form new district in sector " + empty, scene.Execute("tab 1"));

        scene.Execute("close pc");
        scene.Execute("click curtain");
        // With the curtains open for day 2 and the modifier at -100, 130 seconds end the game, and
        // the game-over screen reports 2 days and the current population.
        ColonyMaintainer.Instance.colony.happinessEventModifier = -100;
        scene.Execute("wait 130");
        var look = scene.Execute("look");
        Assert.Contains("Game over/Days: 2\n", look);
        Assert.Contains("Game over/Population: " + ColonyMaintainer.Instance.colony.Population + "\n", look);
        Assert.Equal(Director.GamePhase.GameOver, Director.Instance.currentPhase);
    }

    [Fact]
    public void ApplicantsGetAFirstNameOfTheirSexAndALastNameFromTheNamesData() {
        OfficeScene.Build().Execute("letter");
        // names.csv is read from the test output folder; its columns are first name, last name and
        // sex as Male or Female.
        var rows = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "names.csv")).Select(line => line.Split(',')).ToList();

        foreach (var client in UnityEngine.Object.FindObjectsOfType<ClientController>()) {
            // A bio sex of M maps to Male and any other value to Female; the first name must sit
            // on a row of that sex, while the last name may come from any row.
            var sex = client.bio.sex == "M" ? "Male" : "Female";
            Assert.Contains(rows, row => row[0] == client.bio.firstName && row[2] == sex);
            Assert.Contains(rows, row => row[1] == client.bio.lastName);
        }
    }
}
