/*
 * Holds qiandaoDataData rows as an asset; OnEnable replaces a null dataArray with an empty one.
 */
using UnityEngine;

[System.Serializable]
public class qiandaoData : ScriptableObject {    
	public qiandaoDataData[] dataArray;


	[SerializeField, HideInInspector]
	public string SheetName = string.Empty, WorksheetName = string.Empty;


	private void OnEnable() {
		if (dataArray == null) {
			dataArray = new qiandaoDataData[0];
		}
	}
}
