/*
 * Serializable record of high score, best combo, good-item total and ad-removal flag.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;

[System.Serializable]
internal class GameData
{
	public int highScore = 0;
	public int highCombo = 0;
	public int totalGoodItems = 0;
	public bool bAdsRemoved = false;
}
