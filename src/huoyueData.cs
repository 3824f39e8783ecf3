/*
 * An asset of huoyueDataData rows; OnEnable swaps a null dataArray for an empty one.
 */
using UnityEngine;

[System.Serializable]
public class huoyueData : ScriptableObject {    
	public huoyueDataData[] dataArray;


	[SerializeField, HideInInspector]
	public string SheetName = string.Empty, WorksheetName = string.Empty;


	private void OnEnable() {
		if (dataArray == null) {
			dataArray = new huoyueDataData[0];
		}
	}
}
