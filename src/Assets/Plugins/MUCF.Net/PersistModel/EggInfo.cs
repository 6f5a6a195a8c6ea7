/*
 * EggBasicInfo gives one egg's id, name, description, lottery type byte, lottery fee and a process
 * string. Egg_Preview_Info ties an egg id to two SimpleString lists of plant ids, one plain and
 * one super.
 */
using TaltaNex.Network;
using System.Collections.Generic;

public class EggBasicInfo
{
	[JR_Field(fieldIndex = 0)]
	public int eggId;
	[JR_Field(fieldIndex = 1)]
	public string eggName;
	[JR_Field(fieldIndex = 2)]
	public string eggDesc;
	[JR_Field(fieldIndex = 3)]
	public byte lotteryType;
	[JR_Field(fieldIndex = 4)]
	public int lotteryFee;
	[JR_Field(fieldIndex = 5)]
	public string process;
}

public class Egg_Preview_Info
{
	[JR_Field(fieldIndex = 0)]
	public int eggId;
	[JR_Field(fieldIndex = 1)]
	public List<SimpleString> plantIdList;
	[JR_Field(fieldIndex = 2)]
	public List<SimpleString> superPlantIdList;
}
