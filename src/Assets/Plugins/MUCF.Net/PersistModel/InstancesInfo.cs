/*
 * Three records nest one inside the next. InstancesInfo names an instance by id and mode,
 * InstancesStageInfo adds a stage id to it, and InstancesStageGrade adds a star level to that
 * stage.
 */
using TaltaNex.Network;

public class InstancesInfo
{
	[JR_Field(fieldIndex = 1)]
	public byte instancesId;
	[JR_Field(fieldIndex = 2)]
	public byte instancesMode;
}

public class InstancesStageGrade
{
	[JR_Field(fieldIndex = 1)]
	public InstancesStageInfo instancesStageInfo;
	[JR_Field(fieldIndex = 2)]
	public byte starLevel;
}

public class InstancesStageInfo
{
	[JR_Field(fieldIndex = 1)]
	public InstancesInfo instancesInfo;
	[JR_Field(fieldIndex = 2)]
	public byte stageId;
}
