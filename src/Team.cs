/*
 * Serializable team record that converts to and from a Photon Hashtable, with its players kept as
 * one Player array.
 */
using UnityEngine;
using ExitGames.Client.Photon;
using System;

[Serializable]
public class Team{

	public string name;
	public Player[] players;
	public int score;

	public Team (string name, Player[] players, int score) {
		this.name = name;
		this.players = players;
		this.score = score;
	}

	public Hashtable ToHashtable() {
		return new Hashtable
		{
			{ "name", name },
			{ "players", players },
			{ "score", score },
		};
	}

	public static Team FromHashtable(Hashtable hash) {
		// Players are cast straight back, so the table must hold a Player array.
		return new Team((string)hash["name"], (Player[])hash["players"], Convert.ToInt32(hash["score"]));
	}

    public override string ToString()
    {
		string pInfo = string.Empty;
		for (int i = 0; i < players.Length; i++) {
			// A null or empty name shows as "none name", giving lines such as "player 0 = none
			// name".
			pInfo += "player "+i+" = "+(string.IsNullOrEmpty(players[i].name) ? "none name" : players[i].name)+"\n";
		}
		return name+"  "+score.ToString()+" "+pInfo;
    }
}
