/*
 * A ScriptableObject holding DaidaiDataData rows and sheet names; OnEnable makes a null array
 * empty, so callers can iterate it.
 */
using UnityEngine;

[System.Serializable]
public class DaidaiData : ScriptableObject {    
	public DaidaiDataData[] dataArray;


	[SerializeField, HideInInspector]
	public string SheetName = string.Empty, WorksheetName = string.Empty;


	private void OnEnable() {
		if (dataArray == null) {
			dataArray = new DaidaiDataData[0];
		}
	}
}
