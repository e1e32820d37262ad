// A stand-in for the rewarded-video ad: the game asks for a video by setting show. No video plays.
public class Rewarded
{
    public static bool show;
}
