/// <summary>
/// Named sounds; each value is an index into C_Audio.mmp_clip (see C_Audio.f_Init).
/// </summary>
public enum E_Audios {
	ButtonClick = 10,
	PopSound = 26,
	TakeInstrument = 37,
	WoodenBeamHit = 45,
	OPorch = 46,
	Rustle = 46,
	Radar = 47,
	BatteryCharging = 48,
	Bonfire = 49,
	OpenDoor = 62
}
