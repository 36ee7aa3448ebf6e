/*
 * When it wakes, picks the UITexture's background from nationsBackground. The current player's
 * nation index selects the entry, and with no player list or no current player a random entry is
 * used instead.
 */
using UnityEngine;

[RequireComponent(typeof(UITexture))]
public class GUIBackgroundSwitcher : MonoBehaviour
{
	public Texture[] nationsBackground;

	private void Awake()
	{
		UITexture background = GetComponent<UITexture>();
		if (!(background == null) && nationsBackground.Length != 0)
		{
			if (MonoSingleton<GameController>.Instance.players != null && MonoSingleton<GameController>.Instance.players.current != null)
			{
				Nation nation = (MonoSingleton<GameController>.Instance.players.current.nationId.valid() ? MonoSingleton<GameController>.Instance.players.current.nationId.toNation() : null);
				if (MonoSingleton<GameController>.Instance.nations == null || nation == null)
				{
					return;
				}
				// An index past the end of nationsBackground leaves the texture unchanged; for
				// example, index 3 with three textures returns here.
				int nationIndex = MonoSingleton<GameController>.Instance.nations.indexForNation(nation.id);
				if (nationsBackground == null || nationsBackground.Length <= nationIndex)
				{
					return;
				}
				background.mainTexture = nationsBackground[nationIndex];
				background.MakePixelPerfect();
			}
			else
			{
				// Random.Range with int bounds excludes the maximum, so any index from 0 to
				// Length-1 can be picked.
				background.mainTexture = nationsBackground[Random.Range(0, nationsBackground.Length)];
				background.MakePixelPerfect();
			}
		}
	}
}
