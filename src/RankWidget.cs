/*
 * Shows one player's rank row: score with a localized VP suffix, nation flag and an eliminated
 * marker.
 */
using UnityEngine;

public class RankWidget : MonoBehaviour
{
	public UILabel score;
	public UILabel rankLabel;
	public UISprite flag;
	public UISprite eliminated;
	
	public void setPlayer(Player player)
	{
		// Only this null case touches the enabled state of score, flag and rank label; the
		// non-null path changes their content alone.
		if (player == null) {
			if (score != null)
				score.enabled = false;
			if (flag != null)
				flag.enabled = false;
			if (eliminated != null)
				eliminated.enabled = false;
			if (rankLabel != null)
				rankLabel.enabled = false;
			return;
		}
		if (score != null)
			score.text = LocalizeManager.formatLocalNumber(player.score) + " " + MonoSingleton<LocalizeManager>.Instance.strFor(LocalizedStrCode.RankScreen_VP, "PV");
		if (flag != null && flag.atlas != null && player.nationId.valid()) {
			// The sprite name is the nation's flag name plus "_Normal".
			flag.spriteName = ResourceManager.flagNameForNation(player.nationId.toNation()) + "_Normal";
		}
		if (eliminated != null) {
			eliminated.enabled = player.eliminated || player.playerType == PlayerType.Disabled;
		}
	}
}
