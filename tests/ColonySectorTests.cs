/*
 * Checks that ColonySector.New accepts "B3" and "3b" alike and turns an invalid text such as "K3"
 * into A0.
 */
using Xunit;

public class ColonySectorTests {
    [Fact]
    public void SectorTextGivesRowAndColumnInEitherOrderAndA0WhenInvalid() {
        foreach (var text in new[] { "B3", "3b" }) {
            var sector = ColonySector.New(text);
            Assert.Equal("B", sector.RowLetter);
            Assert.Equal(3, sector.Column);
        }
        Assert.Equal("A0", ColonySector.New("K3").ToString());
    }
}
