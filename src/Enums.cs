/// <summary>
/// Holds shared enums. STATISTICS_TYPE's order indexes GameData.statistics and its saved keys, and
/// AudioName lists the sounds Audios plays.
/// </summary>
public enum BW_INFO_TYPE
{
	BW_INFO,
	BW_INFO_CAMERA,
	BW_INFO_PRINTER,
}

public enum STATISTICS_TYPE
{
	Distance,
	PlayTime,
	UseGold,
	UseHideProp,
	UseMagnerProp,
}

/// <summary>Every sound that Audios plays.</summary>
public enum AudioName
{
	Music_Menu,
	ButtonPress,
	Buy,
	CanNotBuy,
	Car_Engine,
	Car_SpeedNormal,
	Car_SpeedUp,
	Car_Brake,
	CarImpact,
	GameOver,
	GetGold,
	GetMagnet,
	OnAccelerateRoad,
	OnDecelerateRoad,
	PassCar,
	ReadyGo,
	UseHide,
	UseDriveFog,
}
