/*
 * One plant for sale with HP, attack, and physical and magic defence as ints, crit and both parry
 * chances as floats, an int price and a description.
 */
using TaltaNex.Network;

public class PetProductInfo
{
	[JR_Field(fieldIndex = 1)]
	public int plantId;
	[JR_Field(fieldIndex = 2)]
	public int plantHp;
	[JR_Field(fieldIndex = 3)]
	public int plantAttack;
	[JR_Field(fieldIndex = 4)]
	public int plantPhysicalDefence;
	[JR_Field(fieldIndex = 5)]
	public int plantMagicDefence;
	[JR_Field(fieldIndex = 6)]
	public float critProbability;
	[JR_Field(fieldIndex = 7)]
	public float physicalParryProbability;
	[JR_Field(fieldIndex = 8)]
	public float magicParryProbability;
	[JR_Field(fieldIndex = 9)]
	public int price;
	[JR_Field(fieldIndex = 10)]
	public string plantDesc;
}
