/*
 * An asset of enemyDataData rows; OnEnable swaps a null dataArray for an empty one before use.
 */
using UnityEngine;

[System.Serializable]
public class enemyData_2_huoxiyi : ScriptableObject {    
	public enemyDataData[] dataArray;


	[SerializeField, HideInInspector]
	public string SheetName = string.Empty, WorksheetName = string.Empty;


	private void OnEnable() {
		if (dataArray == null) {
			dataArray = new enemyDataData[0];
		}
	}
}
