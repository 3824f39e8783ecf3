/*
 * A ScriptableObject holding FeifeiDataData rows and sheet names; OnEnable swaps a null array for
 * an empty one.
 */
using UnityEngine;

[System.Serializable]
public class FeifeiData : ScriptableObject {    
	public FeifeiDataData[] dataArray;


	[SerializeField, HideInInspector]
	public string SheetName = string.Empty, WorksheetName = string.Empty;


	private void OnEnable() {
		if (dataArray == null) {
			dataArray = new FeifeiDataData[0];
		}
	}
}
