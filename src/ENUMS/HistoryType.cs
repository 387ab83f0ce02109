namespace ENUMS
{
	public enum HistoryType
	{
		//普通事件
		HistoryType_Normal = 1,
		//定时变量事件
		HistoryType_OnTime,
		//按组触发
		HistoryType_Group,
		//毁灭事件
		HistoryType_Destroy
	}
}
