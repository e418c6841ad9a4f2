/// <summary>
/// GameManager's test flags; they combine.
/// </summary>
[System.Flags]
public enum TestFlg {
	UnnkoFlg = 1,
	DoorTapFlg = 2,
}
