using UnityEngine;

[RequireComponent(typeof(UITexture))]
public class GUIBackgroundSwitcher : MonoBehaviour
{
	public Texture[] nationsBackground;

	private void Awake()
	{
		UITexture component = GetComponent<UITexture>();
		if (!(component == null) && nationsBackground.Length != 0)
		{
			if (MonoSingleton<GameController>.Instance.players != null && MonoSingleton<GameController>.Instance.players.current != null)
			{
				Nation nation = (MonoSingleton<GameController>.Instance.players.current.nationId.valid() ? MonoSingleton<GameController>.Instance.players.current.nationId.toNation() : null);
				if (MonoSingleton<GameController>.Instance.nations == null || nation == null)
				{
					return;
				}
				int num = MonoSingleton<GameController>.Instance.nations.indexForNation(nation.id);
				if (nationsBackground == null || nationsBackground.Length <= num)
				{
					return;
				}
				component.mainTexture = nationsBackground[num];
				component.MakePixelPerfect();
			}
			else
			{
				component.mainTexture = nationsBackground[Random.Range(0, nationsBackground.Length)];
				component.MakePixelPerfect();
			}
		}
	}
}
