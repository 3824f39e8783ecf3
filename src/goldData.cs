/*
 * An asset of goldDataData rows; OnEnable replaces a null dataArray with an empty one.
 */
using UnityEngine;

[System.Serializable]
public class goldData : ScriptableObject {    
	public goldDataData[] dataArray;


	[SerializeField, HideInInspector]
	public string SheetName = string.Empty, WorksheetName = string.Empty;


	private void OnEnable() {
		if (dataArray == null) {
			dataArray = new goldDataData[0];
		}
	}
}
