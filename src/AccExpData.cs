/// <summary>
/// Current and next level, each with a float minimum and maximum experience; the constructor sets
/// all six fields to zero.
/// </summary>
public class AccExpData
{
    public int curr_level;
    public float curr_min_exp;
    public float curr_max_exp;

    public int next_level;
    public float next_min_exp;
    public float next_max_exp;

    public AccExpData()
    {
        curr_level = 0;
        curr_min_exp = 0;
        curr_max_exp = 0;
        next_level = 0;
        next_min_exp = 0;
        next_max_exp = 0;
    }
}
