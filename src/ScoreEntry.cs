/*
 * Displays one stored score record as a list row: victory points, winner marker, localized title
 * and description, human player count and date.
 */
using UnityEngine;

public class ScoreEntry : MonoBehaviour {
    public UITexture winnerTexture;
    public UITexture multiplayerTexture;
    public UILabel vpLabel;
    public UILabel titleLabel;
    public UILabel descriptionLabel;
    public UILabel multiplayerLabel;
    public UILabel dateLabel;
    
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    
    /// <summary>
    /// Each label is optional and skipped when unassigned, but score must be non-null. The title
    /// format gets scenario then nation name as {0} and {1}; the description gets last turn date
    /// then turn count.
    /// </summary>
    public void setScore(Score score) {
        if (vpLabel != null) {
            vpLabel.text = score.vp.ToString();
        }
        if (winnerTexture != null) {
            // The winner texture shows only for won games.
            winnerTexture.enabled = score.won;
        }
        if (titleLabel != null) {
            titleLabel.text = string.Format(MonoSingleton<LocalizeManager>.Instance.strFor(LocalizedStrCode.Scores_Entry_Title), score.scenarioName, score.nationName);
        }
        if (descriptionLabel != null) {
            descriptionLabel.text = string.Format(MonoSingleton<LocalizeManager>.Instance.strFor(LocalizedStrCode.Scores_Entry_Description), score.lastTurnDate, score.turns);
        }
        if (multiplayerLabel != null) {
            multiplayerLabel.text = score.humanPlayerCount.ToString();
        }
        if (dateLabel != null) {
            dateLabel.text = score.date;
        }
    }
}
