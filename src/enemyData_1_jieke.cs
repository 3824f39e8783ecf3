using UnityEngine;

[System.Serializable]
public class enemyData_1_jieke : ScriptableObject {    
	public enemyData_1_jiekeData[] dataArray;


	[SerializeField, HideInInspector]
	public string SheetName = string.Empty, WorksheetName = string.Empty;


	private void OnEnable() {
		if (dataArray == null) {
			dataArray = new enemyData_1_jiekeData[0];
		}
	}
}
