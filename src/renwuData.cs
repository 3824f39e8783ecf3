/*
 * An asset of renwuDataData rows; OnEnable turns a null dataArray into an empty array.
 */
using UnityEngine;

[System.Serializable]
public class renwuData : ScriptableObject {    
	public renwuDataData[] dataArray;


	[SerializeField, HideInInspector]
	public string SheetName = string.Empty, WorksheetName = string.Empty;


	private void OnEnable() {
		if (dataArray == null) {
			dataArray = new renwuDataData[0];
		}
	}
}
