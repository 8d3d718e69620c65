/// <summary>
/// Current and next level, each with an integer minimum and maximum experience; the constructor
/// sets all six fields to zero.
/// </summary>
public class ExpData
{
    public int curr_level;
    public int curr_min_exp;
    public int curr_max_exp;

    public int next_level;
    public int next_min_exp;
    public int next_max_exp;

    public ExpData()
    {
        curr_level = 0;
        curr_min_exp = 0;
        curr_max_exp = 0;
        next_level = 0;
        next_min_exp = 0;
        next_max_exp = 0;
    }
}
