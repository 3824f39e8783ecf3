/*
 * A ScriptableObject holding choujiang2Data rows and sheet names; OnEnable replaces a null array
 * with an empty one.
 */
using UnityEngine;

[System.Serializable]
public class choujiang2 : ScriptableObject {    
	public choujiang2Data[] dataArray;


	[SerializeField, HideInInspector]
	public string SheetName = string.Empty, WorksheetName = string.Empty;


	private void OnEnable() {
		if (dataArray == null) {
			dataArray = new choujiang2Data[0];
		}
	}
}
