using UnityEngine;

[System.Serializable]
public class enemyData_4_mogu : ScriptableObject {    
	public enemyData_4_moguData[] dataArray;


	[SerializeField, HideInInspector]
	public string SheetName = string.Empty, WorksheetName = string.Empty;


	private void OnEnable() {
		if (dataArray == null) {
			dataArray = new enemyData_4_moguData[0];
		}
	}
}
