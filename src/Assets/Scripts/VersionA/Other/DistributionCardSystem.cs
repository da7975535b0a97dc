/*
 * Groups a hand of card IDs 1 to 20 into display columns. GetCardSpace counts the cards, then
 * takes in order sets of three or four, 2-7-10 sets for small (1-10) and big (11-20) cards, pairs,
 * and the remaining singles, putting small n with big n+10; while there are more than MaxStp
 * columns it merges the smallest compatible pair. Input order does not matter, since only the
 * counts are used.
 */
using System.Collections.Generic;

// 理牌: 把一手牌分成若干列, 每列最多 4 张
// 坎(三四张一样)各一列, 贰柒拾各一列, 对子各一列, 单张按点数大小放一起, 再把小列并起来
public class DistributionCardSystem
{
    public const int MaxLine = 4;
    public const int MaxStp = 10;

    private static DistributionCardSystem Self;

    public static DistributionCardSystem Instance()
    {
        if (Self == null)
        {
            Self = new DistributionCardSystem();
        }
        return Self;
    }

    public List<List<int>> GetCardSpace(int[] Cards)
    {
        List<List<int>> Space = new List<List<int>>();
        // Index 0 is unused; IDs outside 1-20 are dropped.
        int[] Count = new int[21];
        for (int i = 0; i < Cards.Length; i++)
        {
            if (Cards[i] >= 1 && Cards[i] <= 20)
            {
                Count[Cards[i]]++;
            }
        }
        //坎
        for (int id = 1; id <= 20; id++)
        {
            if (Count[id] >= 3)
            {
                Space.Add(Same(id, Count[id]));
                Count[id] = 0;
            }
        }
        //贰柒拾 小 大
        for (int b = 0; b <= 10; b += 10)
        {
            // For example small 2, 2, 7, 7, 10 makes one set 2-7-10 and leaves a 2 and a 7 for the
            // later steps.
            while (Count[2 + b] > 0 && Count[7 + b] > 0 && Count[10 + b] > 0)
            {
                Space.Add(new List<int> { 2 + b, 7 + b, 10 + b });
                Count[2 + b]--; Count[7 + b]--; Count[10 + b]--;
            }
        }
        //对子
        for (int id = 1; id <= 20; id++)
        {
            if (Count[id] == 2)
            {
                Space.Add(Same(id, 2));
                Count[id] = 0;
            }
        }
        //单张 同点数大小一列
        for (int n = 1; n <= 10; n++)
        {
            List<int> Line = new List<int>();
            // For example a single 3 and a single 13 share a column, while a lone 3 gets its own.
            if (Count[n] > 0) { Line.Add(n); Count[n] = 0; }
            if (Count[n + 10] > 0) { Line.Add(n + 10); Count[n + 10] = 0; }
            if (Line.Count > 0)
            {
                Space.Add(Line);
            }
        }
        //列太多就把能并的小列并起来
        while (Space.Count > MaxStp && MergeSmallest(Space))
        {
        }
        return Space;
    }

    List<int> Same(int id, int n)
    {
        List<int> Line = new List<int>();
        for (int i = 0; i < n; i++)
        {
            Line.Add(id);
        }
        return Line;
    }

    /// <summary>
    /// Picks the pair of columns with the smallest combined size where both have under 3 cards and
    /// the total is at most MaxLine, keeping the first pair found on ties; sizes [3,2,1,1] merge
    /// the two 1s. b is always after a, so removing b leaves a's index intact.
    /// </summary>
    bool MergeSmallest(List<List<int>> Space)
    {
        int a = -1, b = -1;
        for (int i = 0; i < Space.Count; i++)
        {
            for (int j = i + 1; j < Space.Count; j++)
            {
                if (Space[i].Count + Space[j].Count > MaxLine || Space[i].Count >= 3 || Space[j].Count >= 3)
                {
                    continue;
                }
                if (a < 0 || Space[i].Count + Space[j].Count < Space[a].Count + Space[b].Count)
                {
                    a = i;
                    b = j;
                }
            }
        }
        if (a < 0)
        {
            return false;
        }
        Space[a].AddRange(Space[b]);
        Space.RemoveAt(b);
        return true;
    }
}
