/// <summary>
/// Product editions numbered 0 to 3, from Standard_IAP to HD.
/// </summary>
public enum GameVersion
{
	Standard_IAP = 0,
	Free_IAP = 1,
	FULL = 2,
	HD = 3
}
