/// <summary>
/// Four serializable modes for how movement transfers on a jump.
/// </summary>
[System.Serializable()]
public enum MovementTransferOnJump {
	None = 0,
	InitTransfer = 1,
	PermaTransfer = 2,
	PermaLocked = 3,
}
