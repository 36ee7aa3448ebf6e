/*
 * Drives one row of the new-game player setup: a button cycles the player at playerIndex through
 * computer, human and disabled, and arrows step the nation's AI unit factor. Start loads the
 * player type from the user profile and draws the matching state. Each type change writes the type
 * to the player, then either writes the chosen factor to the nation (for a computer) or resets it
 * to 1. updateNationAIUnitFactorControls shows the factor sprite and arrows only for a computer
 * player.
 */
using System;
using UnityEngine;

public class PlayerSelectionWidget : MonoBehaviour
{
	private PlayerId pPlayerID;

	public UISprite playerTypeSprite;
	public UIButton playerTypeButton;

	public UIButton aiRankPreviousButton;
	public UIButton aiRankNextButton;
	public UISprite aiRankSprite;

	public int playerIndex;
	
	public NationAIUnitFactor nationAIUnitFactor = NationAIUnitFactor.SOLDIER;

	// Use this for initialization
	void Start()
	{
		Player player = GameController.Instance.players.playerAtIndex(playerIndex);


		if (player == null)
		{
			return;
		}
		player.playerType = GameController.Instance.userProfile.typeForPlayer(player.id);
		pPlayerID = player.id;
		if (player.playerType == PlayerType.Human)
		{
			this.setPlayerAsHuman();
		}
		else if (player.playerType == PlayerType.Computer)
		{
			// Read before setPlayerAsComputer, which writes nationAIUnitFactor to the nation;
			// otherwise the field's default would replace the stored factor.
			nationAIUnitFactor = getCurrentNationAIUnitFactor();
			this.setPlayerAsComputer();
		}
		else
		{
			this.setPlayerAsDisabled();
		}
		// Read again so human and disabled players pick up the value 1 that their reset just
		// wrote.
		nationAIUnitFactor = getCurrentNationAIUnitFactor();
		updateNationAIUnitFactorControls();
	}

	// Update is called once per frame
	void Update()
	{
	}

	public void onShiftPlayerType()
	{
		if (pPlayerID == null || !pPlayerID.valid())
		{
			return;
		}
		// The cycle order is Computer to Human to Disabled and back to Computer.
		if (pPlayerID.toPlayer().playerType == PlayerType.Computer)
		{
			setPlayerAsHuman(true);
		}
		else if (pPlayerID.toPlayer().playerType == PlayerType.Human)
		{
			setPlayerAsDisabled(true);
		}
		else
		{
			setPlayerAsComputer(true);
		}
		updateNationAIUnitFactorControls();
	}

	protected void setPlayerAsHuman(bool onClick = false)
	{
		resetNationAIUnitFactorValue();
		// Button sprites change only with the new-game atlas. onClick shows the hover sprite,
		// since the pointer is on the button, while Start shows the normal one.
		if (playerTypeSprite.atlas.name == "Atlas_NewGame")
		{
			playerTypeButton.normalSprite = "NewGame_Player_Selection_Button_OFF";
			playerTypeButton.hoverSprite = "NewGame_Player_Selection_Button_ON";
			playerTypeButton.pressedSprite = "NewGame_Player_Selection_Button_ON";
			
			if(onClick)
				playerTypeSprite.spriteName = playerTypeButton.hoverSprite;
			else
				playerTypeSprite.spriteName = playerTypeButton.normalSprite;
		}
		if (pPlayerID.valid())
		{
			Player player = pPlayerID.toPlayer();
			player.playerType = PlayerType.Human;
		}
	}

	protected void setPlayerAsComputer(bool onClick = false)
	{
		updateNationAIUnitFactorValue();
		if (playerTypeSprite.atlas.name == "Atlas_NewGame")
		{
			playerTypeButton.normalSprite = "NewGame_Player_Selection_Button_IA";
			playerTypeButton.hoverSprite = "NewGame_Player_Selection_Button_IA-ON";
			playerTypeButton.pressedSprite = "NewGame_Player_Selection_Button_IA-ON";
			
			if(onClick)
				playerTypeSprite.spriteName = playerTypeButton.hoverSprite;
			else
				playerTypeSprite.spriteName = playerTypeButton.normalSprite;
		}
		if (pPlayerID.valid())
		{
			Player player = pPlayerID.toPlayer();
			player.playerType = PlayerType.Computer;
		}
	}

	protected void setPlayerAsDisabled(bool onClick = false)
	{
		resetNationAIUnitFactorValue();
		if (playerTypeSprite.atlas.name == "Atlas_NewGame")
		{
			playerTypeButton.normalSprite = "NewGame_Player_Selection_Button_Minor_OFF";
			playerTypeButton.hoverSprite = "NewGame_Player_Selection_Button_Minor_ON";
			playerTypeButton.pressedSprite = "NewGame_Player_Selection_Button_Minor_ON";
			
			if(onClick)
				playerTypeSprite.spriteName = playerTypeButton.hoverSprite;
			else
				playerTypeSprite.spriteName = playerTypeButton.normalSprite;
		}
		if (pPlayerID.valid())
		{
			Player player = pPlayerID.toPlayer();
			player.playerType = PlayerType.Disabled;
		}
	}

	public void onNationAIUnitFactorPreviousButton()
	{
		NationAIUnitFactor[] values = (NationAIUnitFactor[])Enum.GetValues(typeof(NationAIUnitFactor));
		int currentValueIndex = Array.IndexOf(values, nationAIUnitFactor);
		// Steps back one value and stops at the first, e.g. index 0 stays 0; an unknown value
		// (index -1) also lands on 0.
		nationAIUnitFactor = values[Mathf.Max(0, currentValueIndex-1)];
		updateNationAIUnitFactorValue();
		updateNationAIUnitFactorControls();
	}
	public void onNationAIUnitFactorNextButton()
	{
		NationAIUnitFactor[] values = (NationAIUnitFactor[])Enum.GetValues(typeof(NationAIUnitFactor));
		int currentValueIndex = Array.IndexOf(values, nationAIUnitFactor);
		// Steps forward and stops at the last value; an unknown value (index -1) lands on the
		// first.
		nationAIUnitFactor = values[Mathf.Min(values.Length-1, currentValueIndex+1)];
		updateNationAIUnitFactorValue();
		updateNationAIUnitFactorControls();
	}

	protected void resetNationAIUnitFactorValue()
	{
		if (pPlayerID != null)
		{
			Nation nation = pPlayerID.toPlayer().nationId.toNation();
			nation.aiUnitFactor = 1;
		}
	}

	protected void updateNationAIUnitFactorValue()
	{
		if (pPlayerID != null)
		{
			Nation nation = pPlayerID.toPlayer().nationId.toNation();
			// The enum's underlying number is the factor stored on the nation.
			nation.aiUnitFactor = (uint)nationAIUnitFactor;
		}
	}

	protected void updateNationAIUnitFactorControls()
	{
		if (pPlayerID == null || !pPlayerID.valid())
		{
			return;
		}
		Player player = pPlayerID.toPlayer();
		NationAIUnitFactor[] values = (NationAIUnitFactor[])Enum.GetValues(typeof(NationAIUnitFactor));
		// The arrow pointing past either end of the enum is hidden. The sprite name ends with the
		// value's index, e.g. NewGame_Nation_AI_Unit_Factor_0 for the first value.
		aiRankPreviousButton.gameObject.SetActive(player.playerType == PlayerType.Computer && nationAIUnitFactor != values[0]);
		aiRankNextButton.gameObject.SetActive(player.playerType == PlayerType.Computer && nationAIUnitFactor != values[values.Length - 1]);
		aiRankSprite.gameObject.SetActive(player.playerType == PlayerType.Computer);
		aiRankSprite.spriteName = "NewGame_Nation_AI_Unit_Factor_" + Array.IndexOf(values, nationAIUnitFactor);			
	}

	protected NationAIUnitFactor getCurrentNationAIUnitFactor()
	{
		Nation nation = pPlayerID.toPlayer().nationId.toNation();

		// If no nation is found, the factor reads as SOLDIER. This needs pPlayerID to be set,
		// which Start does first.
		return nation != null? LocalTypes.int2NationAIUnitFactor((int)nation.aiUnitFactor): NationAIUnitFactor.SOLDIER;
	}
}
