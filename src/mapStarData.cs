/*
 * An asset of mapStarDataData rows; a null dataArray becomes an empty array in OnEnable.
 */
using UnityEngine;

[System.Serializable]
public class mapStarData : ScriptableObject {    
	public mapStarDataData[] dataArray;


	[SerializeField, HideInInspector]
	public string SheetName = string.Empty, WorksheetName = string.Empty;


	private void OnEnable() {
		if (dataArray == null) {
			dataArray = new mapStarDataData[0];
		}
	}
}
