using UnityEngine;

[System.Serializable]
public class enemyData_2_huoxiyi : ScriptableObject {    
	public enemyData_2_huoxiyiData[] dataArray;


	[SerializeField, HideInInspector]
	public string SheetName = string.Empty, WorksheetName = string.Empty;


	private void OnEnable() {
		if (dataArray == null) {
			dataArray = new enemyData_2_huoxiyiData[0];
		}
	}
}
