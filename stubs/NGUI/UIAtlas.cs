// Stand-in for NGUI's UIAtlas: a texture atlas, here only the list of its sprites.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Finds sprites by exact name and lists named ones, skipping null entries.
/// </summary>
public class UIAtlas : MonoBehaviour
{
	public List<UISpriteData> spriteList = new List<UISpriteData>();

	public UISpriteData GetSprite(string name)
	{
		if (string.IsNullOrEmpty(name))
		{
			return null;
		}
		for (int i = 0; i < spriteList.Count; ++i)
		{
			if (spriteList[i] != null && spriteList[i].name == name)
			{
				return spriteList[i];
			}
		}
		return null;
	}

	public BetterList<string> GetListOfSprites()
	{
		BetterList<string> names = new BetterList<string>();
		for (int i = 0; i < spriteList.Count; ++i)
		{
			if (spriteList[i] != null && !string.IsNullOrEmpty(spriteList[i].name))
			{
				names.Add(spriteList[i].name);
			}
		}
		return names;
	}
}
