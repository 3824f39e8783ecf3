/*
 * A ScriptableObject holding choujiang1Data rows and sheet names; OnEnable replaces a null array
 * with an empty one.
 */
using UnityEngine;

[System.Serializable]
public class choujiang1 : ScriptableObject {    
	public choujiang1Data[] dataArray;


	[SerializeField, HideInInspector]
	public string SheetName = string.Empty, WorksheetName = string.Empty;


	private void OnEnable() {
		if (dataArray == null) {
			dataArray = new choujiang1Data[0];
		}
	}
}
