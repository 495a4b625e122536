/// <summary>
/// Card combinations that CardTool.CardsComboType tells apart; None marks an unplayable set.
/// </summary>
public enum ComboType
{
    None,
    Single,
    Pair,
    Triple,
    TripleWithOne,
    TripleWithPair,
    Straight,
    PairStraight,
    TripleStraight,
    Bomb,
    Rocket,
    FourWithTwo
}
