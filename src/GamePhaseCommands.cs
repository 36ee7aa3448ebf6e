/*
 * Decides which region command buttons of the HUD appear, and which of them can be used, for the
 * currently selected region. show reads the region, the current player, both nations, and the
 * scenario's season, year and advanced-command flag. It activates each button whose rules fit, and
 * enables or disables it by treasury, unit strength or remaining orders. The buttons it shows are
 * then placed at the child slots of a gizmo chosen by how many were shown. The command*Enabled
 * queries let other code ask whether a button is both active and enabled.
 */
using System;
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(UITablePositioned))]
public class GamePhaseCommands : MonoBehaviour
{
	public UIButton move;

	public UIButton build;

	public UIButton spy;

	public UIButton ecoHelp;

	public UIButton fortify;

	public UIButton subversion;

	public UIButton infos;

	public GameObject[] positionGizmos;

	/// <summary>
	/// Set true in Start, then set to !show on every show call, before it is known whether a region
	/// is selected.
	/// </summary>
	public bool hidden { get; protected set; }

	private void Start()
	{
		hidden = true;
	}

	/// <summary>
	/// Applies the same enabled state to every assigned button, without changing which buttons are
	/// active.
	/// </summary>
	public void setUserInteractions(bool allowed)
	{
		if (move != null)
		{
			enableButton(move, allowed);
		}
		if (build != null)
		{
			enableButton(build, allowed);
		}
		if (spy != null)
		{
			enableButton(spy, allowed);
		}
		if (ecoHelp != null)
		{
			enableButton(ecoHelp, allowed);
		}
		if (fortify != null)
		{
			enableButton(fortify, allowed);
		}
		if (subversion != null)
		{
			enableButton(subversion, allowed);
		}
		if (infos != null)
		{
			enableButton(infos, allowed);
		}
	}

	public void show(bool show = true)
	{
		Region region = ((MonoSingleton<GameController>.Instance.regions != null) ? MonoSingleton<GameController>.Instance.regions.currentSelected : null);
		Player player = null;
		Nation regionNation = null;
		Nation playerNation = null;
		// These defaults apply when the scenario has no current entry: Spring, year 0 and advanced
		// commands off, so only infos and possibly move can appear.
		SeasonType season = SeasonType.Spring;
		int year = 0;
		bool allowAdvCommand = false;
		hidden = !show;
		if (show)
		{
			string commandsLog = "Commands To Show :";
			// Buttons are added in a fixed order (infos, move, build, spy, ecoHelp, fortify,
			// subversion), and that order decides the slot each one takes.
			ArrayList shownButtons = new ArrayList();
			if (region != null)
			{
				if (infos != null)
				{
					// Infos appears for any selected region, whatever its owner or the player.
					infos.gameObject.SetActive(show);
					shownButtons.Add(infos);
				}
				regionNation = (region.nationId.valid() ? region.nationId.toNation() : null);
				player = ((MonoSingleton<GameController>.Instance.players != null) ? MonoSingleton<GameController>.Instance.players.current : null);
				playerNation = ((player == null) ? null : (player.nationId.valid() ? player.nationId.toNation() : null));
				season = ((MonoSingleton<GameController>.Instance.scenario.current == null) ? season : MonoSingleton<GameController>.Instance.scenario.current.season);
				allowAdvCommand = ((MonoSingleton<GameController>.Instance.scenario.current == null) ? allowAdvCommand : MonoSingleton<GameController>.Instance.scenario.current.allowAdvCommand);
				year = ((MonoSingleton<GameController>.Instance.scenario.current == null) ? year : MonoSingleton<GameController>.Instance.scenario.current.year);
				if (regionNation != null && player != null && playerNation != null)
				{
					if (move != null)
					{
						// Move is hidden unless the region is ground, owned by the player's
						// nation, has connections, and has either adjacent-ground connections or a
						// navy present.
						if (!(region is GroundRegion) || regionNation.id != playerNation.id || region.nbConnections() == 0 || (region.connectionsForType(RegionConnectionType.AdjacentGround) == null && !region.unitTypePresent(UnitType.Navy)))
						{
							move.gameObject.SetActive(false);
						}
						else
						{
							move.gameObject.SetActive(true);
							UnitId unitId = region.unitIdForType(UnitType.Army);
							// Enabled when the region's army or navy has more life points than its
							// Preferences minimum and the player still has army orders; a strong
							// navy with zero army orders stays disabled.
							bool canMove = (unitId.valid() ? (unitId.toUnit().lifePoints > Preferences.groundRegionsMinArmyAllowedInLifePoints) : false);
							unitId = region.unitIdForType(UnitType.Navy);
							canMove = canMove || (unitId.valid() ? (unitId.toUnit().lifePoints > Preferences.groundRegionsMinNavyAllowedInLifePoints) : false);
							canMove = canMove && player.orderCountLeft(UnitType.Army) != 0;
							enableButton(move, canMove);
							shownButtons.Add(move);
						}
						commandsLog = commandsLog + " Move ? " + move.gameObject.activeSelf;
					}
					if (build != null)
					{
						// Build needs Spring, a ground supply center owned by the player's nation,
						// and advanced commands.
						if (season != SeasonType.Spring || !region.supplyCenter || !(region is GroundRegion) || regionNation.id != playerNation.id || !allowAdvCommand)
						{
							build.gameObject.SetActive(false);
						}
						else
						{
							build.gameObject.SetActive(true);
							// Enabled only when the treasury is strictly above the cheaper of one
							// army or one navy; a treasury equal to that cost leaves the button
							// disabled.
							bool canBuild = (float)playerNation.treasury > Mathf.Min(regionNation.costForUnitType(UnitType.Army, 1u), regionNation.costForUnitType(UnitType.Navy, 1u));
							enableButton(build, canBuild);
							shownButtons.Add(build);
						}
						commandsLog = commandsLog + " Build ? " + build.gameObject.activeSelf;
					}
					if (spy != null)
					{
						// Spy needs Spring, a ground region of another nation, no spying on it in
						// the current year, and advanced commands.
						if (season != SeasonType.Spring || !(region is GroundRegion) || regionNation.id == playerNation.id || player.spiedOnYear(region.id, year) || !allowAdvCommand)
						{
							spy.gameObject.SetActive(false);
						}
						else
						{
							spy.gameObject.SetActive(true);
							// A fortified region uses spyFortifiedRegionCost, otherwise
							// spyUnfortifiedRegionCost; the treasury must exceed that cost.
							bool canSpy = (float)playerNation.treasury > (region.fortified ? Preferences.spyFortifiedRegionCost : Preferences.spyUnfortifiedRegionCost);
							enableButton(spy, canSpy);
							shownButtons.Add(spy);
						}
						commandsLog = commandsLog + " Spy ? " + spy.gameObject.activeSelf;
					}
					if (ecoHelp != null)
					{
						// Economic help is hidden for the player's own regions; a foreign ground
						// region qualifies if its nation is minor or it is a supply center.
						if (season != SeasonType.Spring || !(region is GroundRegion) || regionNation.id == playerNation.id || (!regionNation.isMinor && !region.supplyCenter) || !allowAdvCommand)
						{
							ecoHelp.gameObject.SetActive(false);
						}
						else
						{
							ecoHelp.gameObject.SetActive(true);
							// Any nonzero treasury enables help.
							bool canHelp = playerNation.treasury != 0;
							enableButton(ecoHelp, canHelp);
							shownButtons.Add(ecoHelp);
						}
						commandsLog = commandsLog + " EcoHelp ? " + ecoHelp.gameObject.activeSelf;
					}
					if (fortify != null)
					{
						// Fortify needs an unfortified ground region owned by the player's nation.
						if (season != SeasonType.Spring || !(region is GroundRegion) || region.fortified || regionNation.id != playerNation.id || !allowAdvCommand)
						{
							fortify.gameObject.SetActive(false);
						}
						else
						{
							fortify.gameObject.SetActive(true);
							bool canFortify = playerNation.treasury > Preferences.fortifyAmount;
							enableButton(fortify, canFortify);
							shownButtons.Add(fortify);
						}
						commandsLog = commandsLog + " Fortify ? " + fortify.gameObject.activeSelf;
					}
					if (subversion != null)
					{
						// Subversion needs a ground region of a minor nation; this test does not
						// compare the region's nation with the player's.
						if (season != SeasonType.Spring || !(region is GroundRegion) || !regionNation.isMinor || !allowAdvCommand)
						{
							subversion.gameObject.SetActive(false);
						}
						else
						{
							subversion.gameObject.SetActive(true);
							bool canSubvert = playerNation.treasury > Preferences.subversionAmountStep;
							enableButton(subversion, canSubvert);
							shownButtons.Add(subversion);
						}
						commandsLog = commandsLog + " Subversion ? " + subversion.gameObject.activeSelf;
					}
				}
				else
				{
					// Without a region nation, a player or a player nation, only infos stays
					// shown.
					if (move != null)
					{
						move.gameObject.SetActive(false);
					}
					if (build != null)
					{
						build.gameObject.SetActive(false);
					}
					if (spy != null)
					{
						spy.gameObject.SetActive(false);
					}
					if (ecoHelp != null)
					{
						ecoHelp.gameObject.SetActive(false);
					}
					if (subversion != null)
					{
						subversion.gameObject.SetActive(false);
					}
					if (fortify != null)
					{
						fortify.gameObject.SetActive(false);
					}
				}
				region = null;
				player = null;
				regionNation = null;
				playerNation = null;
				// Uses the gizmo at index min(shown count, gizmo count) - 1, and the n-th shown
				// button goes to that gizmo's n-th child. For example, three shown buttons with
				// five gizmos use gizmo 2 and its children 0 to 2.
				if (positionGizmos != null && positionGizmos.Length != 0)
				{
					int slotIndex = 0;
					foreach (UIButton button in shownButtons)
					{
						button.transform.position = positionGizmos[Mathf.Min(shownButtons.Count, positionGizmos.Length) - 1].transform.GetChild(slotIndex).position;
						slotIndex++;
					}
				}
			}
			else
			{
				// With no selected region the call turns into a hide, while hidden has already
				// been set to false.
				show = false;
			}
		}
		// A successful show returns here; the steps below deactivate all seven buttons.
		if (show)
		{
			return;
		}
		if (infos != null)
		{
			infos.gameObject.SetActive(show);
		}
		if (move != null)
		{
			move.gameObject.SetActive(show);
		}
		if (build != null)
		{
			build.gameObject.SetActive(show);
		}
		if (spy != null)
		{
			spy.gameObject.SetActive(show);
		}
		if (ecoHelp != null)
		{
			ecoHelp.gameObject.SetActive(show);
		}
		if (subversion != null)
		{
			subversion.gameObject.SetActive(show);
		}
		if (fortify != null)
		{
			fortify.gameObject.SetActive(show);
		}
	}

	/// <summary>
	/// A disabled button also fades: its default colour becomes white with
	/// hudDisabledCommandButtonAlpha as alpha.
	/// </summary>
	public void enableButton(UIButton button, bool enabled)
	{
		button.enabled = enabled;
		button.SetState(enabled ? UIButtonColor.State.Normal : UIButtonColor.State.Disabled, true);
		button.defaultColor = (enabled ? Color.white : new Color(1f, 1f, 1f, Preferences.hudDisabledCommandButtonAlpha));
	}

	/// <summary>
	/// Each query is true only when the button is assigned, its object is active and its component
	/// is enabled, matching what show and setUserInteractions set.
	/// </summary>
	public bool commandEcoHelpEnabled()
	{
		return ecoHelp != null && ecoHelp.gameObject.activeSelf && ecoHelp.enabled;
	}

	public bool commandInfosEnabled()
	{
		return infos != null && infos.gameObject.activeSelf && infos.enabled;
	}

	public bool commandBuildEnabled()
	{
		return build != null && build.gameObject.activeSelf && build.enabled;
	}

	public bool commandMoveEnabled()
	{
		return move != null && move.gameObject.activeSelf && move.enabled;
	}

	public bool commandSpyEnabled()
	{
		return spy != null && spy.gameObject.activeSelf && spy.enabled;
	}

	public bool commandSubversionEnabled()
	{
		return subversion != null && subversion.gameObject.activeSelf && subversion.enabled;
	}

	public bool commandFortifyEnabled()
	{
		return fortify != null && fortify.gameObject.activeSelf && fortify.enabled;
	}
}
