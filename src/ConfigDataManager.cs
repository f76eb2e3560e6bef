/*
 * Holds game balance data, all built in the constructor. It includes a charge table indexed by
 * stone priority and upgrade level, per-tool coefficients, a gold coefficient table, and lists of
 * named int, float and string parameters. GetStonePriority turns a tool and a stone color into a
 * priority rank whose values are the keys of the charge table. The GetParameter methods look
 * values up by name. Every table and list is filled before the constructor returns.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// class to manage all data for a player. Use for all coefficients and levels values
public class ConfigDataManager
{
	/// <summary>
	/// The outer key is stone1 to stone4 and the inner key is lvl0 to lvl3; stone0 has no row.
	/// </summary>
	public Dictionary<ToolPriorityStoneStatus, Dictionary<ToolUpdateLevel, float>> tableValueStonePriority;
	public Dictionary<ToolType, float> tableToolsCoefficient;	// all tools coefficients table
	public Dictionary<int, float> tableGoldCoefficient;	// gold coefficients table

	public GameObject parameterGO;	// the object for parameters
	public GameParameter<string> parameterItemString; // testing string parameter
	public List< GameParameter<string> > listParamsString;
	public List< GameParameter<int> > listParamsInt;
	public List< GameParameter<float> > listParamsFloat;

	public ConfigDataManager()
	{
		FillValuesToolCharge();	// fill table of bonus values for charge
		ReadParameters();
	}

	private void ReadParameters()
	{
		// Recreates the lists on each call, dropping earlier entries; the string list is left
		// empty.
		listParamsInt = new List<GameParameter<int> >();
		listParamsFloat = new List<GameParameter<float> >();
		listParamsString = new List<GameParameter<string> >();


		listParamsInt.Add( new GameParameter<int>("TimeBeginOffset", 0));	// seconds, begin bonus have offset
		listParamsInt.Add( new GameParameter<int>("TimeFactor", 1));	// bonus speed is down TimeFactor times
		listParamsInt.Add( new GameParameter<int>("ToolCharge", 50));	// tool charge bonus
		listParamsInt.Add( new GameParameter<int>("MoveAmount", 150));	// move amount bonus on new level
		listParamsInt.Add( new GameParameter<int>("StarPrice", 50)); // cost bonus stars
		listParamsFloat.Add( new GameParameter<float>("MaxGoldBonus", 45f));	// bonus percent

	}



	// determination of the charge amount for upgrade tools and priority stone 
	private void FillValuesToolCharge()
	{
		tableValueStonePriority = new Dictionary<ToolPriorityStoneStatus, Dictionary<ToolUpdateLevel, float>>(); 

		// Charge falls with priority rank and rises with level: stone1 gives 5 at lvl0 and 8 at
		// lvl3, while stone4 gives 0.2 at lvl0.
		Dictionary<ToolUpdateLevel, float> itemStone1 = new Dictionary<ToolUpdateLevel, float>(4); 
		itemStone1.Add(ToolUpdateLevel.lvl0, 5f);
		itemStone1.Add(ToolUpdateLevel.lvl1, 6f);
		itemStone1.Add(ToolUpdateLevel.lvl2, 7f);
		itemStone1.Add(ToolUpdateLevel.lvl3, 8f);
		tableValueStonePriority.Add(ToolPriorityStoneStatus.stone1, itemStone1);

		Dictionary<ToolUpdateLevel, float> itemStone2 = new Dictionary<ToolUpdateLevel, float>(4); 
		itemStone2.Add(ToolUpdateLevel.lvl0, 1f);
		itemStone2.Add(ToolUpdateLevel.lvl1, 1.3f);
		itemStone2.Add(ToolUpdateLevel.lvl2, 1.7f);
		itemStone2.Add(ToolUpdateLevel.lvl3, 2.3f);
		tableValueStonePriority.Add(ToolPriorityStoneStatus.stone2, itemStone2);

		Dictionary<ToolUpdateLevel, float> itemStone3 = new Dictionary<ToolUpdateLevel, float>(4); 
		itemStone3.Add(ToolUpdateLevel.lvl0, 0.5f);
		itemStone3.Add(ToolUpdateLevel.lvl1, 0.7f);
		itemStone3.Add(ToolUpdateLevel.lvl2, 1.4f);
		itemStone3.Add(ToolUpdateLevel.lvl3, 1.7f);
		tableValueStonePriority.Add(ToolPriorityStoneStatus.stone3, itemStone3);

		Dictionary<ToolUpdateLevel, float> itemStone4 = new Dictionary<ToolUpdateLevel, float>(4); 
		itemStone4.Add(ToolUpdateLevel.lvl0, 0.2f);
		itemStone4.Add(ToolUpdateLevel.lvl1, 0.4f);
		itemStone4.Add(ToolUpdateLevel.lvl2, 0.9f);
		itemStone4.Add(ToolUpdateLevel.lvl3, 1.4f);
		tableValueStonePriority.Add(ToolPriorityStoneStatus.stone4, itemStone4);

		tableToolsCoefficient = new Dictionary<ToolType, float>(4);
		tableToolsCoefficient.Add(ToolType.pick, 1f);
		tableToolsCoefficient.Add(ToolType.hammer, 0.8f);
		tableToolsCoefficient.Add(ToolType.magicwand, 0.7f);
		tableToolsCoefficient.Add(ToolType.showel, 0.6f);

		// Only the exact keys 12, 50 and 1000 exist, so a lookup with any other number through the
		// indexer throws KeyNotFoundException.
		tableGoldCoefficient = new Dictionary<int, float>();
		tableGoldCoefficient.Add(12, 0f);
		tableGoldCoefficient.Add(50, 0.1f);
		tableGoldCoefficient.Add(1000, 0.2f);

	}

	// get bonus priority status
	public ToolPriorityStoneStatus GetStonePriority(ToolType toolType, ItemType itemType)
	{
		// Built fresh on each call. Each tool ranks red, green, blue and orange in its own
		// rotation; for example, hammer with red gives stone3.
		Dictionary<ItemType, ToolPriorityStoneStatus> itemTable = new Dictionary<ItemType, ToolPriorityStoneStatus>();
		switch (toolType)
		{
		case ToolType.pick:
			itemTable.Add(ItemType.red, ToolPriorityStoneStatus.stone1);
			itemTable.Add(ItemType.green, ToolPriorityStoneStatus.stone2);
			itemTable.Add(ItemType.blue, ToolPriorityStoneStatus.stone3);
			itemTable.Add(ItemType.orange, ToolPriorityStoneStatus.stone4);
			break;
		case ToolType.hammer:
			itemTable.Add(ItemType.blue, ToolPriorityStoneStatus.stone1);
			itemTable.Add(ItemType.orange, ToolPriorityStoneStatus.stone2);
			itemTable.Add(ItemType.red, ToolPriorityStoneStatus.stone3);
			itemTable.Add(ItemType.green, ToolPriorityStoneStatus.stone4);
			break;
		case ToolType.showel:
			itemTable.Add(ItemType.orange, ToolPriorityStoneStatus.stone1);
			itemTable.Add(ItemType.red, ToolPriorityStoneStatus.stone2);
			itemTable.Add(ItemType.green, ToolPriorityStoneStatus.stone3);
			itemTable.Add(ItemType.blue, ToolPriorityStoneStatus.stone4);
			break;
		case ToolType.magicwand:
			itemTable.Add(ItemType.green, ToolPriorityStoneStatus.stone1);
			itemTable.Add(ItemType.blue, ToolPriorityStoneStatus.stone2);
			itemTable.Add(ItemType.orange, ToolPriorityStoneStatus.stone3);
			itemTable.Add(ItemType.red, ToolPriorityStoneStatus.stone4);
			break;
		default:
			break;
		}
		// Other colors and unlisted tools give stone0, which has no row in
		// tableValueStonePriority, so callers must check for it before indexing.
		if (itemTable.ContainsKey(itemType))
			return itemTable[itemType];
		else
			return ToolPriorityStoneStatus.stone0;
	}

	// get parameter string for name
	public string GetParameterString(string nameParam)
	{
		// With the lists as ReadParameters fills them, this returns string.Empty for any name.
		string tempParam = string.Empty;
		foreach(var param in listParamsString)
		{
			if (param.nameParam == nameParam)
			{
				tempParam = param.GetValue();
				break;
			}
		}
		return tempParam;
	}

	// get parameter int for name
	public int GetParameterInt(string nameParam)
	{
		// Returns the first entry with that name, or 0 when none matches;
		// GetParameterInt("ToolCharge") gives 50.
		int tempParam = 0;
		foreach(var param in listParamsInt)
		{
			if (param.nameParam == nameParam)
			{
				tempParam = param.GetValue();
				break;
			}
		}
		return tempParam;
	}

	// get parameter float for name
	public float GetParameterFloat(string nameParam)
	{
		// Unknown names give 0; GetParameterFloat("MaxGoldBonus") gives 45.
		float tempParam = 0;
		foreach(var param in listParamsFloat)
		{
			if (param.nameParam == nameParam)
			{
				tempParam = param.GetValue();
				break;
			}
		}
		return tempParam;
	}





}
