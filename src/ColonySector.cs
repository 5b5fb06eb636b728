/*
 * Value-like class for a cell on a 6-row by 10-column grid, with rows lettered A to F and
 * single-digit columns. Each factory maps out-of-range or unparsable input to row 0 or column 0
 * instead of failing. Equality and hashing use row and column, so sectors work as dictionary keys.
 */
using System.Text.RegularExpressions;
using UnityEngine;

public class ColonySector {

    public enum RowLetters {
        A, B, C, D, E, F
    }

    public int Row { get; private set; }
    public string RowLetter { get { return ((RowLetters)Row).ToString(); } }
    public int Column { get; private set; }

    /// <summary>
    /// Accepts exactly one letter and one digit in either order and either case, such as "c7" or
    /// "7C". "C10" fails because it has three characters.
    /// </summary>
    private static Regex correctRegex = new Regex("^((([A-F]|[a-f])[0-9])|([0-9]([A-F]|[a-f])))$");
    private const int ROW_COUNT = 6;
    private const int COLUMN_COUNT = 10;

    public static ColonySector New(string sectorString) {
        if (Validate(sectorString)) {
            var isNumberFirst = char.IsDigit(sectorString, 0);
            var rowstring = sectorString.Substring(isNumberFirst ? 1 : 0, 1).ToUpper();
            var row = (RowLetters)System.Enum.Parse(typeof(RowLetters), rowstring, true);
            var column = int.Parse(sectorString.Substring(isNumberFirst ? 0 : 1, 1));
            return New(row, column);
        }
        // An invalid string yields sector A0 instead of an error.
        return New(0, 0);
    }

    public static ColonySector New(RowLetters rowLetter, int column) {
        return New((int)rowLetter, column);
    }

    public static ColonySector New(int row, int column) {
        var newSector = new ColonySector();

        if (column < 0 || column >= COLUMN_COUNT) {
            column = 0;
        }

        if (row < 0 || row >= ROW_COUNT) {
            row = 0;
        }

        newSector.Column = column;
        newSector.Row = row;

        return newSector;
    }

    public static ColonySector NewRandom() {
        return New(Random.Range(0, ROW_COUNT), Random.Range(0, COLUMN_COUNT));
    }

    public override string ToString() {
        // Always letter then digit, so the input "7c" is printed back as "C7".
        return RowLetter + Column;
    }

    public static bool Validate(string sectorString) {
        return correctRegex.IsMatch(sectorString);
    }

    public override bool Equals(object obj) {
        var other = obj as ColonySector;
        if (other == null) return false;
        return this.Row.Equals(other.Row) && this.Column.Equals(other.Column);
    }

    public override int GetHashCode() {
        var hash = 17;
        hash = hash * 23 + this.Row.GetHashCode();
        hash = hash * 23 + this.Column.GetHashCode();
        return hash;
    }
}
