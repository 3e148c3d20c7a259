/*
 * xUnit tests that run myjug4 for many games and check the driver's output and exit codes, how the
 * event counts relate, the medal balance with its low and high, reset, and the share of index 6.
 */
using System.Linq;
using Xunit;

namespace myjug4sim
{
public class myjug4Tests
{
    /// <summary>
    /// Medals paid for each index that play() returns, so the test can rebuild the balance without
    /// reading it from myjug4.
    /// </summary>
    static readonly int[] Payout = { 7, 3, 1, 1, 15, 10, 104, 312, 0 };

    static myjug4 Played(int level, int games)
    {
        myjug4 jug = new myjug4();
        jug.set_level(level);
        for (int i = 0; i < games; i++)
        {
            jug.play();
        }
        return jug;
    }

    [Fact]
    public void Main_prints_a_report_per_session_and_refuses_a_wrong_setting()
    {
        System.IO.StringWriter output = new System.IO.StringWriter();
        System.IO.StringWriter error = new System.IO.StringWriter();
        System.Console.SetOut(output);
        System.Console.SetError(error);

        Assert.Equal(0, Program.Main(new[] { "6", "1000", "2" }));
        // Two sessions of four lines each make eight lines, and TrimEnd drops the carriage return
        // left by a "\r\n" newline.
        string[] lines = output.ToString().Split('\n', System.StringSplitOptions.RemoveEmptyEntries);
        Assert.Equal(8, lines.Length);
        Assert.Equal("session 1: setting 6, 1000 games", lines[0].TrimEnd());
        Assert.Equal("session 2: setting 6, 1000 games", lines[4].TrimEnd());

        Assert.Equal(1, Program.Main(new[] { "7", "100" }));
        Assert.StartsWith("usage:", error.ToString());
    }

    [Fact]
    public void Play_counts_add_up()
    {
        myjug4 jug = Played(5, 100000);
        int[] yaku = null;
        int[] dbonus = null;

        Assert.Equal(100000, jug.get_event_count(ref yaku, ref dbonus));
        // Each game adds one to yaku and each dbonus count adds one more, so yaku totals the games
        // plus the dbonus total; the test also expects yaku[3] to equal dbonus[2].
        Assert.Equal(100000 + dbonus.Sum(), yaku.Sum());
        Assert.Equal(yaku[3], dbonus[2]);
    }

    [Fact]
    public void Balance_low_and_high_follow_the_payouts()
    {
        myjug4 jug = new myjug4();
        int medal = 0, min = 0, max = 0;
        for (int i = 0; i < 10000; i++)
        {
            // The 3-medal bet comes off before the low is taken and the payout goes on before the
            // high is taken, the order the test expects myjug4 to follow.
            medal -= 3;
            min = System.Math.Min(min, medal);
            medal += Payout[jug.play()];
            max = System.Math.Max(max, medal);
        }

        Assert.Equal(medal, jug.get_medal());
        Assert.Equal(min, jug.get_medal_min());
        Assert.Equal(max, jug.get_medal_max());
    }

    [Fact]
    public void Reset_clears_balance_and_counts()
    {
        myjug4 jug = Played(5, 1000);
        jug.reset();
        int[] yaku = null;
        int[] dbonus = null;

        Assert.Equal(0, jug.get_event_count(ref yaku, ref dbonus));
        Assert.Equal(0, jug.get_play_count());
        Assert.Equal(new[] { 0, 0, 0 }, new[] { jug.get_medal(), jug.get_medal_min(), jug.get_medal_max() });
        Assert.All(yaku.Concat(dbonus), c => Assert.Equal(0, c));
    }

    [Theory]
    [InlineData(0, 98, 1819, 1946)]
    [InlineData(5, 196, 1972, 2526)]
    public void Share_of_index_6_follows_the_setting_column(int level, int row6, int row2, int cherry0)
    {
        const int games = 1000000;
        // For level 0, p = (98 + 1819 × 1946 / 65536) / 65536 ≈ 0.00232, and the bound of five
        // standard errors over a million games is about 0.00024.
        double p = (row6 + row2 * (double)cherry0 / 65536) / 65536;
        double bound = 5 * System.Math.Sqrt(p * (1 - p) / games);
        int[] yaku = null;
        int[] dbonus = null;
        Played(level, games).get_event_count(ref yaku, ref dbonus);

        Assert.InRange(yaku[6] / (double)games, p - bound, p + bound);
    }
}
}
