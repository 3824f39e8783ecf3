/*
 * A ScriptableObject holding ZhuzhuxiaDataData rows and sheet names; OnEnable replaces a null
 * array with an empty one.
 */
using UnityEngine;

[System.Serializable]
public class ZhuzhuxiaData : ScriptableObject {    
	public ZhuzhuxiaDataData[] dataArray;


	[SerializeField, HideInInspector]
	public string SheetName = string.Empty, WorksheetName = string.Empty;


	private void OnEnable() {
		if (dataArray == null) {
			dataArray = new ZhuzhuxiaDataData[0];
		}
	}
}
