/*
 * Holds levelDataData rows as an asset; OnEnable gives a null dataArray an empty array.
 */
using UnityEngine;

[System.Serializable]
public class levelData : ScriptableObject {    
	public levelDataData[] dataArray;


	[SerializeField, HideInInspector]
	public string SheetName = string.Empty, WorksheetName = string.Empty;


	private void OnEnable() {
		if (dataArray == null) {
			dataArray = new levelDataData[0];
		}
	}
}
