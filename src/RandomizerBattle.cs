/// <summary>
/// 전투용 난수 발생기.
/// Rand는 최소값과 최대값을 모두 포함한다. Rand_Percentage는 1 ~ 100 사이의 값을 준다.
/// </summary>
public static class RandomizerBattle
{
	private static System.Random _random = new System.Random();

	public static int Rand(int _min, int _max)
	{
		return _random.Next(_min, _max + 1);
	}

	public static int Rand_Percentage()
	{
		return Rand(1, 100);
	}

	public static double FRand(double _min, double _max)
	{
		return _min + (_random.NextDouble() * (_max - _min));
	}
}
