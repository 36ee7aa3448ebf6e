/*
 * Nation ids (nations.json, regions.json "nationId", units.json "nationId"), as the code uses
 * them (achievements: 0 England, 1 Germany, 3 United States, 4 Japan, 5 Russia; HUD order En, De,
 * Fr, Us, Jp, Ru; font glyph "{n6}" = minor flag):
 *   En = 0, De = 1, Fr = 2, Us = 3, Jp = 4, Ru = 5 (majors), minors from 6 on (6, 7, 8).
 * Player ids equal the id of the major nation they play: player 0 plays nation 0 ... player 5 plays
 * nation 5.
 */
/*
 * The nations of the scenario, in the order of nations.json (majors first, in HUD order, so index
 * i is the i-th HUD flag). Relations are kept on both nations of a pair.
 * nations.json: { "nations": [ <Nation.toDictionary>, ... ] }.
 * Scenario localization.json, per language: { "nations": { "<nation id>": { "nameM", "nameF",
 * "nameAdjM", "nameAdjF", "introDescription" } } } (read by stringsFromDictionary).
 */
using System.Collections.Generic;
using UnityEngine;

public class NationList
{
	#region Fields
	protected List<Nation> pNations;
	#endregion

	#region Constructors
	public NationList(uint defaultPlayerCount)
	{
		pNations = new List<Nation>((int)defaultPlayerCount);
	}
	#endregion

	#region Public properties
	public int count
	{
		get { return pNations.Count; }
	}

	/// <summary>
	/// Minor nations, in list order (null when there is none).
	/// </summary>
	public Nation[] listMinor
	{
		get
		{
			List<Nation> minors = pNations.FindAll(n => n.isMinor);
			return minors.Count == 0 ? null : minors.ToArray();
		}
	}
	#endregion

	#region Queries
	public Nation nationAtIndex(int i)
	{
		if (i < 0 || i >= pNations.Count)
		{
			return null;
		}
		return pNations[i];
	}

	/// <summary>
	/// Index of the nation in the list, -1 if not found.
	/// </summary>
	public int indexForNation(NationId nationId)
	{
		if (nationId == null || !nationId.valid())
		{
			return -1;
		}
		return pNations.FindIndex(n => n.id == nationId);
	}

	public Nation nationWithId(NationId nationId)
	{
		int index = indexForNation(nationId);
		return index == -1 ? null : pNations[index];
	}

	public Nation nationsWithAlias(string alias)
	{
		if (string.IsNullOrEmpty(alias))
		{
			return null;
		}
		return pNations.Find(n => n.alias == alias);
	}

	public NationRelation nationRelation(NationId nationId, NationId otherNationId)
	{
		Nation nation = nationWithId(nationId);
		if (nation == null)
		{
			return new NationRelation(NationRelationType.Undefined, 0);
		}
		return nation.relationWithNation(otherNationId);
	}

	public NationRelationType nationsRelation(Nation nation, Nation otherNation)
	{
		if (nation == null || otherNation == null)
		{
			return NationRelationType.Undefined;
		}
		return nation.relationWithNation(otherNation.id).type;
	}
	#endregion

	#region Relations
	/// <summary>
	/// Sets the relation between two nations, on both of them, at the given turn.
	/// </summary>
	public void setRelation(NationId nationId, NationId otherNationId, NationRelationType relationType, int turnCount)
	{
		Nation nation = nationWithId(nationId);
		Nation otherNation = nationWithId(otherNationId);
		if (nation == null || otherNation == null || nation == otherNation)
		{
			return;
		}
		Debugger.Log("[NationList - setRelation] " + nation.alias + " / " + otherNation.alias + " : " + relationType.ToString() + " (turn " + turnCount + ")");
		nation.setRelationWithNation(otherNation.id, relationType, turnCount);
		otherNation.setRelationWithNation(nation.id, relationType, turnCount);
	}
	#endregion

	#region Serialization
	public Dictionary<string, object> toDictionary()
	{
		Dictionary<string, object> parser = new Dictionary<string, object>();
		List<object> nationsParser = new List<object>();

		for (int i = 0, loopCount = pNations.Count; i < loopCount; ++i)
		{
			nationsParser.Add(pNations[i].toDictionary());
		}
		parser["nations"] = nationsParser;

		return parser;
	}

	public void fromDictionary(Dictionary<string, object> parser)
	{
		if (parser == null || !parser.ContainsKey("nations"))
		{
			return;
		}

		List<object> nationsParser = parser["nations"] as List<object>;
		if (nationsParser == null)
		{
			return;
		}

		pNations = new List<Nation>(nationsParser.Count);
		foreach (object nationObject in nationsParser)
		{
			Dictionary<string, object> nationParser = nationObject as Dictionary<string, object>;
			if (nationParser == null)
			{
				continue;
			}
			Nation nation = new Nation();
			nation.fromDictionary(nationParser);
			if (!nation.id.valid() || indexForNation(nation.id) != -1)
			{
				Debugger.LogWarning("[NationList - fromDictionary] nation without id or with an id already used : " + nation.id);
				continue;
			}
			pNations.Add(nation);
		}
	}

	public void stringsFromDictionary(Dictionary<string, object> parser)
	{
		if (parser == null || !parser.ContainsKey("nations"))
		{
			return;
		}

		Dictionary<string, object> nationsStrings = parser["nations"] as Dictionary<string, object>;
		if (nationsStrings == null)
		{
			return;
		}

		for (int i = 0, loopCount = pNations.Count; i < loopCount; ++i)
		{
			string key = pNations[i].id.ToString();
			if (nationsStrings.ContainsKey(key))
			{
				pNations[i].stringsFromDictionary(nationsStrings[key] as Dictionary<string, object>);
			}
		}
	}
	#endregion
}
