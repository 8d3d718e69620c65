public struct SYNC_DATA_VERSION
{
	//버전내의 업데이트에는 손 안대도 됩니다. (투사체 변경, 타일 스포너 변경, 타격 생성 변경)
	public static int ver = 6;
}
