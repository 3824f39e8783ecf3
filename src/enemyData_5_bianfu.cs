using UnityEngine;

[System.Serializable]
public class enemyData_5_bianfu : ScriptableObject {    
	public enemyData_5_bianfuData[] dataArray;


	[SerializeField, HideInInspector]
	public string SheetName = string.Empty, WorksheetName = string.Empty;


	private void OnEnable() {
		if (dataArray == null) {
			dataArray = new enemyData_5_bianfuData[0];
		}
	}
}
