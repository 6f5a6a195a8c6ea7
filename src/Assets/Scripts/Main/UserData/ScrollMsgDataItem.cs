//一条滚屏公告及收到的时间
public class ScrollMsgDataItem
{
	public ScrollMsgInfo msgInfo;
	//收到时间 HH:MM:SS
	public string recvTime;
}
