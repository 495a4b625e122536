/*
 * Checks CardTool on hands given only as weights: each case expects one ComboType, with
 * CardsCanPlay agreeing that anything but None can be played, and a second set expects the rank
 * CardsWeight gives a combination.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

public class CardToolTests
{
    /// <summary>
    /// Builds cards from space-separated weights with nothing else set; an empty string gives an
    /// empty list, which is expected to be None.
    /// </summary>
    private static List<BaseCard> Cards(string weights)
    {
        return weights.Split(' ', System.StringSplitOptions.RemoveEmptyEntries).Select(w => new BaseCard { weight = int.Parse(w) }).ToList();
    }

    /// <summary>
    /// Card order never matters, as 9 4 9 9 shows; 11 to 15 is refused although it runs in a row,
    /// and a bomb needs exactly two kickers to be FourWithTwo.
    /// </summary>
    [Theory]
    [InlineData("9", ComboType.Single)]
    [InlineData("9 9", ComboType.Pair)]
    [InlineData("17 16", ComboType.Rocket)]
    [InlineData("9 9 9", ComboType.Triple)]
    [InlineData("9 9 9 9", ComboType.Bomb)]
    [InlineData("9 4 9 9", ComboType.TripleWithOne)]
    [InlineData("9 9 4 9 4", ComboType.TripleWithPair)]
    [InlineData("14 10 11 12 13", ComboType.Straight)]
    [InlineData("5 5 6 6 7 7", ComboType.PairStraight)]
    [InlineData("5 5 5 6 6 6", ComboType.TripleStraight)]
    [InlineData("9 9 9 9 3 4", ComboType.FourWithTwo)]
    [InlineData("", ComboType.None)]
    [InlineData("9 10", ComboType.None)]
    [InlineData("3 4 5 6", ComboType.None)]
    [InlineData("11 12 13 14 15", ComboType.None)]
    [InlineData("3 4 5 7 8", ComboType.None)]
    [InlineData("5 5 6 6", ComboType.None)]
    [InlineData("5 5 6 6 8 8", ComboType.None)]
    [InlineData("9 9 9 9 3", ComboType.None)]
    [InlineData("9 9 9 4 5", ComboType.None)]
    public void CombinationsAreToldApart(string weights, ComboType combo)
    {
        Assert.Equal(combo, CardTool.CardsComboType(Cards(weights)));
        Assert.Equal(combo != ComboType.None, CardTool.CardsCanPlay(Cards(weights)));
    }

    /// <summary>
    /// The rank comes from the part that makes the combination, not the highest card: 3 14 4 4 4 4
    /// gives 4, and 4 9 9 9 gives 9.
    /// </summary>
    [Theory]
    [InlineData("4 9 9 9", 9)]
    [InlineData("7 3 4 5 6", 7)]
    [InlineData("3 14 4 4 4 4", 4)]
    [InlineData("16 17", 17)]
    public void CombinationIsComparedByItsMainRank(string weights, int weight)
    {
        Assert.Equal(weight, CardTool.CardsWeight(Cards(weights)));
    }
}
