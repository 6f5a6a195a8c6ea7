/*
 * Base class for most game responses, adding currectTime, updateModuleInfo, taskId and guideId at
 * fields 12 to 15.
 */
using TaltaNex.Network;

public class ResponseGameHead : JR_BaseResponseHead
{
    [JR_Field(fieldIndex = 12)]
    public long currectTime;

    [JR_Field(fieldIndex = 13)]
    public string updateModuleInfo;

    [JR_Field(fieldIndex = 14)]
    public string taskId;

    [JR_Field(fieldIndex = 15)]
    public int guideId;

}
