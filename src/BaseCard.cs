public class BaseCard
{
    // 3 to 10, J 11, Q 12, K 13, A 14, 2 15, small joker 16, big joker 17
    public int weight;
    public int suit;
}
