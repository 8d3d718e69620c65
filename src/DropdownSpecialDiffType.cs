/// <summary>
/// 레이드 순위 창의 난이도 목록 순서 (GDE_DifficultyType.Special1~13이 목록의 0~12번).
/// </summary>
public enum DropdownSpecialDiffType
{
	Special1,
	Special2,
	Special3,
	Special4,
	Special5,
	Special6,
	Special7,
	Special8,
	Special9,
	Special10,
	Special11,
	Special12,
	Special13,
}
