/*
 * Serializable player record that converts to and from a Photon Hashtable for custom properties.
 * FromHashtable rebuilds only the constructor's fields, so kills, death, asist and expectedUsers
 * written by ToHashtable are not read back, and xp is not written at all. SetPhotonPlayer gives
 * the player a lasting id from PlayerPrefs and uses it for Photon authentication.
 */
using UnityEngine;
using System;
using ExitGames.Client.Photon;

[Serializable]
public class Player{
	
	[Header("Profile")]
	public string name;
	public int xp;
	public string[] medals;
	public string avatar;

	[Header("State")]
	public string id;
	public int character;
	public int score;
	public int kills;
	public int death;
    public int asist;
	public int rank;
	public int team;
    public string[] expectedUsers;
	public int rankTarget;

	/// <summary>
	/// Builds a new Hashtable on each read, so changing it does not change the Player.
	/// </summary>
	public Hashtable CustomProperties {
		get {
			return ToHashtable();
		}
	}


	public Player (string name , string id , int score , int rank , string[] medals , string avatar , int team , int character) {
		this.name = name;
		this.id = id;
		this.score = score;
		this.rank = rank;
		this.medals = medals;
		this.avatar = avatar;
		this.team = team;
		this.character = character;
	}

	// we use it when we are searching for a match
	public void SetPhotonPlayer() {
		// custom AuthenticationValues for match making
		string playerId = PlayerPrefs.GetString("userId", null);
		// A stored id is reused as both the authentication value and the Photon player's UserId.
		// Otherwise a new Guid is saved under "userId" for later runs.
		if (!string.IsNullOrEmpty(playerId))
		{
			PhotonNetwork.AuthValues = new AuthenticationValues(PlayerPrefs.GetString("userId", null));
			PhotonNetwork.player.UserId = this.id = PlayerPrefs.GetString("userId", null);
		}
		else
		{
			this.id = Guid.NewGuid().ToString();
			PlayerPrefs.SetString("userId", this.id);
		}

		PhotonNetwork.AuthValues = new AuthenticationValues(this.id);
		MatchMaking.instance.playerIdLbl.text = "id : " + this.id;

		// testing
		name = "guest"+new System.Random().Next().ToString();

	}

	public Hashtable ToHashtable() {

		return new Hashtable
		{
			{ "name" 		, 		name },
			{ "id" 			, 		id },
			{ "score" 		, 		score },
			{ "rank" 		, 		rank },
			{ "medals" 		, 		medals },
			{ "avatar" 		, 		avatar },
			{ "kills" 		, 		kills },
			{ "death" 		, 		death },
            { "asist", asist },
			{ "expectedUsers" 		, 		expectedUsers },
			{ "team" 		, 		team },
			{ "character" 	, 		character },
		};
	}

	/// <summary>
	/// Values of the wrong type make the casts throw, and a null number becomes 0 through
	/// Convert.ToInt32.
	/// </summary>
	public static Player FromHashtable(Hashtable hash) {

		return new Player(
			(string) hash["name"], 
			(string) hash["id"], 
			Convert.ToInt32 (hash["score"]), 
			Convert.ToInt32 (hash["rank"]), 
			(string[]) hash["medals"], 
			(string) hash["avatar"], 
			Convert.ToInt32 (hash["team"]), 
			Convert.ToInt32 (hash["character"])
			);

	}

	/// <summary>
	/// Gives seven comma-separated fields, for example "guest5,0,abc,1,10,2,0".
	/// </summary>
	public override string ToString (){
		return string.Format("{0},{1},{2},{3},{4},{5},{6}",name,xp,id,character,score,rank,team);
	}
 }
