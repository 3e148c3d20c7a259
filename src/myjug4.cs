/*
 * Simulates repeated plays of a game at one of six levels while tracking a medal balance. Each
 * play costs 3 medals, draws an outcome from the level's column of SingleProbabilityTable, may
 * turn outcome 2 or 3 into 6 or 7, and adds that outcome's MedalTable payout. The balance, its
 * lowest and highest values, the play count and the tallies persist until reset.
 */
namespace myjug4sim
{
class myjug4 {
    private System.Random rnd; // ランダム
    private int Medal;
    private int Slevel;
    private int PlayCount;
    private int MedalMin;
    private int MedalMax;

    /// <summary>
    /// Weights are out of 65536. At level 0 the rows sum to 21526, so every other draw falls
    /// through to outcome 8, which pays 0.
    /// </summary>
    private int[,] SingleProbabilityTable = new int[,] {
        {10320,10402,10485,10519,10604,10796},
        {8978,8978,8978,8978,8978,8978},
        {1819,1823,1889,1956,1962,1972},
        {20,20,20,20,20,20},
        {64,64,64,64,64,64},
        {64,64,64,64,64,64},
        {98,124,132,160,168,196},
        {163,165,171,176,186,196},
    };


    private int[,] Cherry1DupProbabilityTable = new int[,] {
        {1946,2013,2081,2145,2271,2526},
        {1621,1690,1700,1743,1804,1861},
    };

    private int[] MedalTable = new int[] {
        7,
        3,
        1,
        1,
        15,
        10,
       104,
       312,
         0,
    };

    int[] YakuCount = new int[9];
    int[] DupBonusCount = new int[3];


    public myjug4() 
    {
        rnd = new System.Random();
    }

    public void reset()
    {
        PlayCount = 0;
        for (int i = 0; i < 9; i++)
        {
            YakuCount[i] = 0;
        }
        for (int i = 0; i < 3; i++)
        {
            DupBonusCount[i] = 0;
        }

        Medal = 0;
        MedalMin = 0;
        MedalMax = 0;
    }

    /// <summary>
    /// Walks cumulative bands in column slevel. At level 0, a draw of 15000 passes band 0 (0 to
    /// 10319) and lands in band 1 (10320 to 19297), giving 1; a draw past every band returns num.
    /// </summary>
    private int lottery(int slevel, int num, ref int[,] tbl)
    {
        int r = rnd.Next(65536);
        int low = 0;
        int high;

        

        for (int i = 0; i < num; i++)
        {
            high = low + tbl[i,slevel];
            if (r >= low && r < high)
            {
                return i;
            }
            low = high;
        }


        return num;
    }

    public void set_level(int level)
    {
        Slevel = level;
    }

    public int get_level()
    {
        return Slevel;
    }

    public int get_medal()
    {
        return Medal;
    }

    public int get_medal_min()
    {
        return MedalMin;
    }

    public int get_medal_max()
    {
        return MedalMax;
    }

    public int get_play_count()
    {
        return PlayCount;
    }

    /// <summary>
    /// The arrays are handed out by reference, so later plays keep updating what the caller holds.
    /// </summary>
    public int get_event_count(ref int[] yaku,ref int[] dbonus)
    {
        yaku = YakuCount;
        dbonus = DupBonusCount;

        return PlayCount;
    }

    public int play()
    {
        int result;

        PlayCount++;
        Medal -= 3;
        // This is checked before the payout, so the minimum captures the low point within the
        // play.
        if (Medal < MedalMin)
        {
            MedalMin = Medal;
        }

        result = lottery(Slevel, 8, ref SingleProbabilityTable);
        YakuCount[result]++;
        
        if (result == 2)
        {
            // A draw past both weights returns 2, which leaves the result at 2 with no extra
            // tally.
            int result2 = lottery(Slevel, 2, ref Cherry1DupProbabilityTable);
            if (result2 == 0 )
            {
                result = 6;
                YakuCount[result]+= 1;
                DupBonusCount[result2] += 1;
            }
            if (result2 == 1 )
            {
                result = 7;
                YakuCount[result] += 1;
                DupBonusCount[result2] += 1;
            }
        }
        else if (result == 3)
        {
            result = 7;    //ベルへ変換
            YakuCount[result]++;
            DupBonusCount[2]++;
        }

        Medal += MedalTable[result];
        if (Medal > MedalMax)
        {
            MedalMax = Medal;
        }

        return result;
    }

  }

}
