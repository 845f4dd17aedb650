/*
 * Serializable holder for the list of Team records.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable]
public class ScoreBoard{

	public List<Team> teams;
}
