/*
 * A ScriptableObject holding an array of BobiDataData rows and sheet names; OnEnable turns a null
 * array into an empty one.
 */
using UnityEngine;

[System.Serializable]
public class BobiData : ScriptableObject {    
	public BobiDataData[] dataArray;


	[SerializeField, HideInInspector]
	public string SheetName = string.Empty, WorksheetName = string.Empty;


	private void OnEnable() {
		if (dataArray == null) {
			dataArray = new BobiDataData[0];
		}
	}
}
