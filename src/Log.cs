/// <summary>
/// Static, reassignable delegate slots send general and battle messages to Unity's console;
/// DoNothing matches the signature for silencing a slot.
/// </summary>
public class Log
{
	public delegate void LogDelegete (object obj);
	public static LogDelegete Debug = UnityEngine.Debug.Log;
	public static LogDelegete Warning = UnityEngine.Debug.LogWarning;
	public static LogDelegete Error = UnityEngine.Debug.LogError;

	public static LogDelegete BattleDebug = UnityEngine.Debug.Log;
	public static LogDelegete BattleWarning = UnityEngine.Debug.Log;
	public static LogDelegete BattleError = UnityEngine.Debug.Log;

	public static void DoNothing (object obj)
	{
		
	}
}
