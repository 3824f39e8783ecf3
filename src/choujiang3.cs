/*
 * A ScriptableObject holding choujiang3Data rows and sheet names; OnEnable replaces a null array
 * with an empty one.
 */
using UnityEngine;

[System.Serializable]
public class choujiang3 : ScriptableObject {    
	public choujiang3Data[] dataArray;


	[SerializeField, HideInInspector]
	public string SheetName = string.Empty, WorksheetName = string.Empty;


	private void OnEnable() {
		if (dataArray == null) {
			dataArray = new choujiang3Data[0];
		}
	}
}
