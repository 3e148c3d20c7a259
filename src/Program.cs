/*
 * Runs one myjug4 machine for the requested number of games in each session and prints that
 * session's play count, medal balance with its low and high, and the two event-count arrays.
 */
namespace myjug4sim
{
class Program
{
    public static int Main(string[] args)
    {
        int setting = 0;
        int games = 0;
        int sessions = 1;

        // The setting must be 1 to 6; a missing or non-numeric argument prints usage and returns
        // 1, and SESSIONS stays 1 when left out.
        if (args.Length < 2 || !int.TryParse(args[0], out setting) || !int.TryParse(args[1], out games)
            || (args.Length > 2 && !int.TryParse(args[2], out sessions)) || setting < 1 || setting > 6)
        {
            System.Console.Error.WriteLine("usage: myjug4sim SETTING(1-6) GAMES [SESSIONS]");
            return 1;
        }

        myjug4 jug = new myjug4();
        // set_level takes a zero-based level, so setting 6 becomes level 5, and the report adds 1
        // back.
        jug.set_level(setting - 1);

        for (int s = 1; s <= sessions; s++)
        {
            // Clears the machine before every session, so its counts and balance cover only that
            // session.
            jug.reset();
            for (int i = 0; i < games; i++)
            {
                jug.play();
            }

            int[] yaku = null;
            int[] dbonus = null;
            jug.get_event_count(ref yaku, ref dbonus);

            System.Console.WriteLine("session " + s + ": setting " + (jug.get_level() + 1) + ", " + jug.get_play_count() + " games");
            System.Console.WriteLine("medal " + jug.get_medal() + " (min " + jug.get_medal_min() + ", max " + jug.get_medal_max() + ")");
            System.Console.WriteLine("yaku: " + string.Join(" ", yaku));
            System.Console.WriteLine("dup bonus: " + string.Join(" ", dbonus));
        }

        return 0;
    }
}
}
