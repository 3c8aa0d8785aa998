/*
 * Serializable data for missions, for sets of missions with a coin reward, and for rank medal
 * visuals.
 */
using UnityEngine;
using System;

[Serializable]
public struct Mission
{
	public MissionsController.MissionType missionType;
	public int goal;
	public string description;
}

[Serializable]
public struct MissionSet
{
	public Mission[] mission;
	public int coinsReward; 
}

[Serializable]
public struct RankMedal
{
	public Sprite image;
	public Color textColor;
}
