/*
 * A ScriptableObject holding chengjiuDataData rows and sheet names; OnEnable makes a null array
 * empty for safe iteration.
 */
using UnityEngine;

[System.Serializable]
public class chengjiuData : ScriptableObject {    
	public chengjiuDataData[] dataArray;


	[SerializeField, HideInInspector]
	public string SheetName = string.Empty, WorksheetName = string.Empty;


	private void OnEnable() {
		if (dataArray == null) {
			dataArray = new chengjiuDataData[0];
		}
	}
}
