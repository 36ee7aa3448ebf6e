using UnityEngine;

/*
 * The war report of the last season for the current player, from the statistics: a row for each
 * battle it fought attacking (its details button shows the regions the attackers came from), for
 * each of its regions attacked by another player, and for each of its moves; a line says when no
 * battle took place.
 */
public class GUIWarReport : MonoBehaviour
{
	public UIGrid warReportEntryRoot;
	public UILabel noBattleLabel;
	public WarReportDetails warReportDetails;
	public UIGrid detailsEntryRoot;

	protected int pTurn;
	protected PlayerId pPlayerId;

	void Awake()
	{
		UIPanel panel = this.gameObject.GetComponent<UIPanel>();
		if (panel != null)
		{
			panel.alpha = 0.0f;
		}
	}

	void Start()
	{
		this.fadeIn();
		this.onCloseDetails();

		GameController controller = GameController.Instance;
		if (controller.players == null || controller.players.current == null || controller.scenario.current == null || this.warReportEntryRoot == null)
		{
			return;
		}
		Player player = controller.players.current;
		this.pPlayerId = player.id;
		this.pTurn = controller.scenario.current.turnCount - 1;
		StatisticsManager stats = StatisticsManager.Instance;

		// the battles the player fought attacking, then those fought for its regions
		foreach (Player attacker in controller.players.list)
		{
			RegionId[] regionIds = stats.attackedRegionId(this.pTurn, attacker.id);
			int count = regionIds == null ? 0 : regionIds.Length;
			for (int i = 0; i < count; i++)
			{
				BattleStats battle = stats.statsForAttackedRegion(this.pTurn, attacker.id, regionIds[i]);
				if (attacker == player)
				{
					WarReportEntryAttack attack = this.addEntry<WarReportEntryAttack>(Preferences.prefabsWarReportEntryAttackPath, this.warReportEntryRoot);
					attack.onDetailsCallback = this.onDetails;
					attack.updateReport(regionIds[i].toRegion(), battle);
				}
				else if (Order.sameId(battle.defenderRegionNationForRound(battle.firstBattleRound()), player.nationId))
				{
					this.addEntry<WarReportEntryDefense>(Preferences.prefabsWarReportEntryDefensePath, this.warReportEntryRoot).updateReport(regionIds[i].toRegion(), battle);
				}
			}
		}

		// the player's moves and attacks
		foreach (OrderType type in new OrderType[] { OrderType.Attack, OrderType.Move })
		{
			foreach (OrderResult result in stats.ordersForType(this.pTurn, player.id, type))
			{
				this.addEntry<WarReportEntryMoveOrder>(Preferences.prefabsWarReportEntryMoveOrderPath, this.warReportEntryRoot).updateReport(result as MoveOrderResult);
			}
		}
		this.warReportEntryRoot.Reposition();

		if (this.noBattleLabel != null)
		{
			bool noBattle = stats.nbBattle(this.pTurn, player.id) == 0;
			this.noBattleLabel.text = noBattle ? LocalizeManager.Instance.strFor(LocalizedStrCode.Alert_NoWarReport_Msg) : string.Empty;
			this.noBattleLabel.gameObject.SetActive(noBattle);
		}
	}

	//  A row from its prefab, under the grid
	protected T addEntry<T>(string prefabPath, UIGrid root) where T : Component
	{
		return NGUITools.AddChild(root.gameObject, Resources.Load(prefabPath) as GameObject).GetComponent<T>();
	}

	/// <summary>
	/// Details button of an attack row: the attacked region and a row for each group of attackers
	/// of its first round.
	/// </summary>
	public void onDetails(RegionId regionId)
	{
		if (this.warReportDetails == null)
		{
			return;
		}
		this.warReportDetails.update(regionId);

		if (this.detailsEntryRoot != null)
		{
			for (int i = this.detailsEntryRoot.transform.childCount - 1; i >= 0; i--)
			{
				NGUITools.Destroy(this.detailsEntryRoot.transform.GetChild(i).gameObject);
			}
			BattleStats battle = StatisticsManager.Instance.statsForAttackedRegion(this.pTurn, this.pPlayerId, regionId);
			UnitOffenseGroupInfos[] groups = battle == null ? null : battle.unitOffenseGroupForRound(battle.firstBattleRound());
			int count = groups == null ? 0 : groups.Length;
			for (int i = 0; i < count; i++)
			{
				this.addEntry<WarReportEntryAttackDetails>(Preferences.prefabsWarReportEntryDetailsAttackPath, this.detailsEntryRoot).updateReport(groups[i]);
			}
			this.detailsEntryRoot.Reposition();
		}
		this.warReportDetails.show(true);
	}

	public void onCloseDetails()
	{
		if (this.warReportDetails != null)
		{
			this.warReportDetails.show(false);
		}
	}

	public void fadeIn()
	{
		TweenAlpha tweenAlpha = this.gameObject.GetComponent<TweenAlpha>();
		if (tweenAlpha != null)
		{
			tweenAlpha.duration = Preferences.guiAppearFadeInDurationTime;
			tweenAlpha.PlayForward();
		}
	}

	public void onClose()
	{
		GameController.Instance.closeCurrentScene();
	}
}
