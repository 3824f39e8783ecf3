/*
 * An asset of diamondDataData rows; OnEnable replaces a null dataArray with an empty one.
 */
using UnityEngine;

[System.Serializable]
public class diamondData : ScriptableObject {    
	public diamondDataData[] dataArray;


	[SerializeField, HideInInspector]
	public string SheetName = string.Empty, WorksheetName = string.Empty;


	private void OnEnable() {
		if (dataArray == null) {
			dataArray = new diamondDataData[0];
		}
	}
}
