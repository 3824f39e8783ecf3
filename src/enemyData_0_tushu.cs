/*
 * An asset of enemyDataData rows; a null dataArray becomes empty in OnEnable, so loops over it are
 * safe.
 */
using UnityEngine;

[System.Serializable]
public class enemyData_0_tushu : ScriptableObject {    
	public enemyDataData[] dataArray;


	[SerializeField, HideInInspector]
	public string SheetName = string.Empty, WorksheetName = string.Empty;


	private void OnEnable() {
		if (dataArray == null) {
			dataArray = new enemyDataData[0];
		}
	}
}
