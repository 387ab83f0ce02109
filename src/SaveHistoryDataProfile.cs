using LitJson;

public struct SaveHistoryDataProfile
{
	//是否正在cd
	public string isCd;
	//cd 剩余多久结束
	public string cdFinishTime;
	//当前事件类型ID
	public string typeId;
}
