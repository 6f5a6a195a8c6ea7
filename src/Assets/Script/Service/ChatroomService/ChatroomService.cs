/*
 * Throttles a single player's chat input and defines the record for one chat message. Input tracks
 * the last accepted text, when it was sent and how many times in a row it has repeated.
 * IsBeingLimitInput reads that state to block a player who has repeated the same text too often.
 */
using System;

//检测单个玩家发言的合法性
public class ChatRoomInputLimit
{
  private static ChatRoomInputLimit m_ChatRoomInputLimit = null;

  public static ChatRoomInputLimit getInstance()
  {
    if( m_ChatRoomInputLimit == null ) 
      {
	m_ChatRoomInputLimit = new ChatRoomInputLimit();
      }
    return m_ChatRoomInputLimit;
  }

    private InputLimitInfo m_inputLimitInfo = null;
    private int SAME_INPUT_LIMIT_SECONDS = 60;
    private int INPUT_SEP = 3;
    private int INPUT_TIME = 6;
    /// <summary>
    /// True only when the same text was accepted at least 6 times in a row and the last of those
    /// was under 60 seconds ago.
    /// </summary>
    public bool IsBeingLimitInput() {
        if (m_inputLimitInfo != null && m_inputLimitInfo.index >= INPUT_TIME) {
            if (m_inputLimitInfo.dateTime.AddSeconds(SAME_INPUT_LIMIT_SECONDS).CompareTo(DateTime.Now) > 0) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns true to reject input that arrives within 3 seconds of the last accepted one, and
    /// rejected input leaves the state unchanged. Otherwise a repeat raises the count and new text
    /// resets it to 1. For example, the same text sent 6 times at 3-second gaps reaches a count of
    /// 6.
    /// </summary>
    public bool Input( string str) {
        if (m_inputLimitInfo != null) {
            if (m_inputLimitInfo.dateTime.AddSeconds(INPUT_SEP).CompareTo(DateTime.Now) > 0) {
                return true;
            }
            if (m_inputLimitInfo.content == str) {
                m_inputLimitInfo.index++;
                m_inputLimitInfo.dateTime = DateTime.Now;
            } else {
                m_inputLimitInfo.content = str;
                m_inputLimitInfo.dateTime = DateTime.Now;
                m_inputLimitInfo.index = 1;
            }
        } else {
            m_inputLimitInfo = new InputLimitInfo();
            m_inputLimitInfo.content = str;
            m_inputLimitInfo.dateTime = DateTime.Now;
            m_inputLimitInfo.index = 1;
        }
        return false;
    }
}

internal class InputLimitInfo {
    public string content;
    public int index;
    public DateTime dateTime;
}

public class ChatroomUserData
{
	public string errInfo = string.Empty;
	public string content;
	public long sequenceId;
	public string nickName;
	public int playerId;
	public string time;
}
