using System.Collections.Generic;
using System.Linq;

public static class CardTool
{
    public static ComboType CardsComboType(List<BaseCard> cards)
    {
        int count = cards.Count;
        if (count == 0) return ComboType.None;
        // how many cards of each rank, most first
        List<int> sameRank = cards.GroupBy(c => c.weight).Select(g => g.Count()).OrderByDescending(n => n).ToList();
        int most = sameRank[0];
        if (count == 1) return ComboType.Single;
        if (count == 2 && most == 1 && cards.All(c => c.weight >= 16)) return ComboType.Rocket;
        if (count == 2 && most == 2) return ComboType.Pair;
        if (count == 3 && most == 3) return ComboType.Triple;
        if (count == 4 && most == 4) return ComboType.Bomb;
        if (count == 4 && most == 3) return ComboType.TripleWithOne;
        if (count == 5 && most == 3 && sameRank[1] == 2) return ComboType.TripleWithPair;
        if (count == 6 && most == 4) return ComboType.FourWithTwo;
        // straights: every rank the same number of times, in a row, no higher than A
        List<int> ranks = cards.Select(c => c.weight).Distinct().ToList();
        if (sameRank.Any(n => n != most) || ranks.Max() > 14 || ranks.Max() - ranks.Min() != ranks.Count - 1) return ComboType.None;
        if (most == 1 && count >= 5) return ComboType.Straight;
        if (most == 2 && ranks.Count >= 3) return ComboType.PairStraight;
        if (most == 3 && ranks.Count >= 2) return ComboType.TripleStraight;
        return ComboType.None;
    }

    public static bool CardsCanPlay(List<BaseCard> cards)
    {
        return CardsComboType(cards) != ComboType.None;
    }

    public static int CardsCount(List<BaseCard> cards)
    {
        return cards.Count;
    }

    // the rank a combination is compared by: the highest of the ranks it holds most of
    public static int CardsWeight(List<BaseCard> cards)
    {
        IEnumerable<IGrouping<int, BaseCard>> ranks = cards.GroupBy(c => c.weight);
        int most = ranks.Max(g => g.Count());
        return ranks.Where(g => g.Count() == most).Max(g => g.Key);
    }
}
