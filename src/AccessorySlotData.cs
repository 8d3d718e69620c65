/// <summary>
/// 악세사리 슬롯의 데이터 (ActorSlot 이 가진다). 지금은 아무것도 읽지 않는다
/// </summary>
public struct AccessorySlotData
{
}
