/*
 * Holds the rank, player and score labels of one leaderboard row.
 */
using UnityEngine;

public class LeaderboardScoreContainer : MonoBehaviour {

    public dfLabel rankLabel;
    public dfLabel playerLabel;
    public dfLabel scoreLabel;

	void Start () {	
	}

	void Update () {	
	}

}
