using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;

public class BonusList
{
	/*
	 * Attributs
	*/

	protected List<Bonus> pBonus { get; set; }

	/*
	 * Accessors
	*/

	
	public List<Bonus> list { get { return pBonus; } }

	public int count { get { return pBonus == null ? 0 : pBonus.Count; } }

	/*
	 * Methods
	*/

	public List<Bonus> addBonus(BonusType type, double bonusValue, bool isMalus, string bonusName = null)
	{
		if (pBonus == null)
		{
			pBonus = new List<Bonus> ();
		}
	
		var b = new Bonus (type, bonusValue, isMalus, bonusName);
		pBonus.Add (b);
		return list;
	}

	/// <summary>
	/// Indexeur -> usage Bonus bonus = bonusesList[0];
	/// </summary>
	/// <param name="index">Index d'un bonus donn?.</param>
	/// <returns>Le Bonus ? l'index correspondant en partant de 0, ou un Bonus par d?faut si l'index est invalide.</returns>
	public Bonus this[int index]
	{
		get
		{
			if (pBonus == null || index < 0 || index >= count)
			{
				return new Bonus();
			}
			return pBonus[index];
		}
	}
	
	// Add un bonus existant ? la liste.
	public void addBonus(Bonus bonus)
	{
		if (pBonus == null)
		{
			pBonus = new List<Bonus>();
		}
		pBonus.Add(bonus);
	}

	public void removeBonusAt(int index)
	{
		if (pBonus == null || index < 0 || index >= count)
			return;

		pBonus.RemoveAt(index);
	}
	
	public List<Bonus> removeBonus(Bonus bonus)
	{
		if (pBonus == null)
		{
			return null;
		}
		
		pBonus.Remove(bonus);
		return pBonus;
	}

	public BonusList bonusType(BonusType type)
	{
		if (pBonus == null)
			return null;

		var lList = new BonusList();

		var len = count;
		for (int i = 0; i < len; ++i)
		{
			if (pBonus[i].type == type)
			{
				lList.addBonus(pBonus[i]);
			}
		}

		return lList;
	}

	///<summary> Retourne la liste des bonus ? partir d'un nom .</summary>
	public BonusList bonusName(string name)
	{
		if (pBonus == null)
			return null;
		
		var lList = new BonusList();

		var len = count;
		for (int i = 0; i < len; ++i)
		{
			if (pBonus[i].name == name)
			{
				lList.addBonus(pBonus[i]);
			}
		}
		
		return lList;
	}

	///<summary> Retourne true s'il existe un bonus ? partir d'un nom .</summary>
	public bool contains(string name)
	{
		if (pBonus == null)
			return false;

		var len = count;
		for (int i = 0; i < len; ++i)
		{
			if (pBonus[i].name == name)
			{
				return true;
			}
		}
		return false;
	}

	///<summary> Additionne les valeurs de bonus selon le type.</summary>
	public double addBonusValues(BonusType type, bool includeMalus = false)
	{
		double addition = 0;

		var len = count;
		for (int i = 0; i < len; ++i)
		{
			if (pBonus[i].type != type || (!includeMalus && pBonus[i].isMalus))
				continue;
		
			addition += pBonus[i].value;
		}

		return addition;
	}

	///<summary> Additionne les valeurs de malus selon le type.</summary>
	public double addMalusValues(BonusType type)
	{
		double addition = 0;
		
		var len = count;
		for (int i = 0; i < len; ++i)
		{
			if (pBonus[i].type != type || !pBonus[i].isMalus)
				continue;
			
			addition += pBonus[i].value;
		}
		
		return addition;
	}

	///<summary> Soustrait les valeurs de bonus selon le type.</summary>
	public double subBonusValues(BonusType type, bool includeMalus = false)
	{
		double addition = 0;
		
		var len = count;
		for (int i = 0; i < len; ++i)
		{
			if (pBonus[i].type != type || (!includeMalus && pBonus[i].isMalus))
				continue;
			
			addition -= pBonus[i].value;
		}
		
		return addition;
	}
	///<summary> R?cup?re que les malus comme des bonus.</summary>
	public BonusList listOnlyMalus
	{
		get
		{
			if (pBonus == null)
				return null;

			var lList = new BonusList();
			
			var len = count;
			for (int i = 0; i < len; ++i)
			{
				if (pBonus[i].isMalus == true)
				{
					lList.addBonus(pBonus[i]);
				}
			}
			
			return lList;
		}
	}
	
	///<summary> R?cup?re que les bonus comme des bonus.</summary>
	public BonusList listOnlyBonus
	{
		get
		{
			if (pBonus == null)
				return null;
			
			var lList = new BonusList();
			
			var len = count;
			for (int i = 0; i < len; ++i)
			{
				if (pBonus[i].isMalus == false)
				{
					lList.addBonus(pBonus[i]);
				}
			}
			
			return lList;
		}
	}

	///<summary>S?rialise la liste des bonus sous la forme d'un dictionnaire.</summary>
	public Dictionary<string, System.Object> toDictionary()
	{
		Dictionary<string, System.Object> d = new Dictionary<string, System.Object>();
		if (pBonus == null || count == 0)
			return d;

		var e = default(Dictionary<string, System.Object>);
		var list = new List<System.Object>(count);
		var len = count;
		for (int i = 0; i < len; ++i)
		{
			e = new Dictionary<string, System.Object>();
			e["type"] = pBonus[i].type.ToString();
			e["name"] = pBonus[i].name;
			e["value"] = pBonus[i].value;
			e["isMalus"] = pBonus[i].isMalus;

			list.Add(e);
		}
		d["bonusList"] = list;

		return d;
	}


	///<summary>D?-s?rialise la liste des bonus selon un dictionnaire.</summary>
	public bool fromDictionary(Dictionary<string, System.Object> parser)
	{
		if (parser == null || !parser.ContainsKey("bonusList"))
			return false;

		List<System.Object> lOffers = (parser["bonusList"] as List<System.Object>);
		Dictionary<string, System.Object> lElement = new Dictionary<string, System.Object>();
		string lName= string.Empty;
		bool lIsMalus = false;
		double lValue = 0;
		BonusType lType = BonusType.None;

		var len = lOffers.Count;
		for (int i = 0; i < len; ++i)
		{
			lElement = (lOffers [i] as Dictionary<string, System.Object>);
			// Type
			lType = LocalTypes.str2EnumType<BonusType>(ParserUtil.getStringFromDict(lElement, "type", BonusType.None.ToString()), BonusType.None);
			// Name
			lName = ParserUtil.getStringFromDict(lElement, "name", string.Empty);
			// Value
			lValue = ParserUtil.getDoubleFromDict(lElement, "value", 0d);
			// IsMalus
			lIsMalus = ParserUtil.getBooleanFromDict(lElement, "isMalus", false);
			// Ajout
			addBonus(lType, lValue, lIsMalus, lName);
		}
		return true;
	}

	///<summary>Fonction debug retournant la liste des bonus de cette m?thode en cha?ne de caract?re .</summary>
	public string log()
	{
		var sb = new StringBuilder();
		var len = count;
		for (int i = 0; i < len; ++i)
		{
			sb.AppendFormat("Bonus : {0} - Type {1} - Value {2:0.##} - Malus : {3}\n",
			                pBonus[i].name, pBonus[i].type.ToString(), pBonus[i].value, pBonus[i].isMalus.ToString());
		}
		return sb.ToString();
	}
}
