public enum TASK_STATUS
{
	STA_UNAVAILABLE = 0,  // unavailable
	STA_LEVELUP		= 1,  // levelup
	STA_UPGRADE		= 2,  // upgrade
	STA_NEW			= 3,  // new
	STA_WAITING		= 4,  // waiting
	STA_WORKING		= 5,  // working
}
