/*
 * Asset of per-level time values and objective texts. GameManager reads the objectives by level
 * index.
 */
using UnityEngine;

[CreateAssetMenu]
public class CymeVoStudio : ScriptableObject
{
    public static CymeVoStudio instance;

	public int[] levelTimes;
	public string[] levelObjectives;
	



}
