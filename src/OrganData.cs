/*
 * A ScriptableObject holding OrganDataData rows and sheet names; OnEnable replaces a null array
 * with an empty one.
 */
using UnityEngine;

[System.Serializable]
public class OrganData : ScriptableObject {    
	public OrganDataData[] dataArray;


	[SerializeField, HideInInspector]
	public string SheetName = string.Empty, WorksheetName = string.Empty;


	private void OnEnable() {
		if (dataArray == null) {
			dataArray = new OrganDataData[0];
		}
	}
}
