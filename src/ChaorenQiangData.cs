/*
 * A ScriptableObject holding ChaorenQiangDataData rows and sheet names; OnEnable replaces a null
 * array with an empty one.
 */
using UnityEngine;

[System.Serializable]
public class ChaorenQiangData : ScriptableObject {    
	public ChaorenQiangDataData[] dataArray;


	[SerializeField, HideInInspector]
	public string SheetName = string.Empty, WorksheetName = string.Empty;


	private void OnEnable() {
		if (dataArray == null) {
			dataArray = new ChaorenQiangDataData[0];
		}
	}
}
